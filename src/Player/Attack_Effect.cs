/*
 * Places a hit effect when it spawns: it gets a random z rotation and is shifted half a unit up
 * and toward the side the player faces. It is raised further when vertical input reads 1 at that
 * moment. Every frame after that, it copies the player's scale so it mirrors with the player.
 */
using UnityEngine;
namespace Player
{
    public class Attack_Effect : MonoBehaviour
    {
        Transform pl_Transform = default;

        KeyInputer inputer;

        float angle;
        float sizeX;
        float sizeY;

        const float SIDE_OFFSET_Y = 0.5f;
        const float SIDE_OFFSET_X = 0.5f;

        const float UPOFFSET_Y = 2.0f;
        const float UPOFFSET_X = -0.3f;

        // Start is called before the first frame update
        void Start()
        {
            pl_Transform = GameObject.Find("Player").GetComponent<Transform>();

            inputer = GameObject.Find("Player").GetComponent<KeyInputer>();


            //0～360°内でランダムに回転させる
            angle = UnityEngine.Random.Range(0, 360);
            transform.localEulerAngles = new Vector3(0, 0, angle);

            // A player x scale of exactly zero gets no side offset.
            if (pl_Transform.localScale.x > 0)
            {
                transform.position += new Vector3(SIDE_OFFSET_X, SIDE_OFFSET_Y, 0);
            }
            else if (pl_Transform.localScale.x < 0)
            {
                transform.position += new Vector3(-SIDE_OFFSET_X, SIDE_OFFSET_Y, 0);
            }

            // This matches only a full upward input, which is -1, 0 or 1 for keys.
            if (inputer.MoveV() == 1)
            {
                transform.position += new Vector3(UPOFFSET_X, UPOFFSET_Y, 0);
            }


        }

        // Update is called once per frame
        void Update()
        {
            ScaleChange();
        }

        void ScaleChange()
        {
            transform.localScale = pl_Transform.localScale;
        }

    }
}
