using UnityEngine;

public class MainSwitch : MonoBehaviour
{
    [SerializeField] GameObject switchDoorObj;
    Switch_Door switchDoor;

    [SerializeField] AudioClip switchSE;
    AudioSource audioSource;

    void Start()
    {
        switchDoor = switchDoorObj.GetComponent<Switch_Door>();
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {

    }
    /// <summary>
    /// Called on every hit, so the door can be tried again after more sub switches are stepped on.
    /// </summary>
    void MainSwitch_ON()
    {
        // The door opens once four or more sub switches have been counted (the count is kept
        // across a reload).
        if (ClearDirector.clearNum >= 4)
        {
            switchDoor.SwitchON();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "PL_Attack")
        {
            audioSource.PlayOneShot(switchSE);
            MainSwitch_ON();
        }
    }
}
