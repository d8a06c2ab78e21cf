/*
 * Watches the EnemyCore on this object, and on the first frame it reports defeat, starts a
 * coroutine of explosions. The coroutine scatters eight bomb and debris pairs at random offsets
 * and scales, 0.05 seconds apart, then destroys the parent object. The Bomb prefab is loaded from
 * Resources in Start, and isDefeat ensures the coroutine starts only once.
 */
using System.Collections;
using UnityEngine;

namespace Enemy
{
    public class SpawnPointDefeat : MonoBehaviour
    {
        EnemyCore enemyCore;
        GameObject enemyBody;
        GameObject bomb;
        float offSetX = 0.5f;
        float offSetY = 0.5f;
        float scaleRate = 1;
        bool isDefeat = false;

        [SerializeField] GameObject debri;
        // Start is called before the first frame update
        void Start()
        {
            enemyBody = transform.parent.gameObject;
            enemyCore = GetComponent<EnemyCore>();
            bomb = (GameObject)Resources.Load("Bomb");
        }

        // Update is called once per frame
        void Update()
        {
            if (isDefeat)
            {
                return;
            }
            if (enemyCore.GetIsDefeat())
            {
                StartCoroutine("BombEffectInstance");
                Debug.Log("Enemy Defeat");
                isDefeat = true;
            }
        }

        IEnumerator BombEffectInstance()
        {
            for (int i = 0; i < 8; i++)
            {
                // The float Random.Range includes both ends. Each pair lands up to 2 units left or
                // right and up to 6 units above, scaled 1 to 4 times; e.g. rate 2 doubles both
                // prefabs' scale.
                offSetX = Random.Range(-2f, 2);
                offSetY = Random.Range(0f, 6);
                scaleRate = Random.Range(1f, 4);

                GameObject instance0 = GameObject.Instantiate(bomb);
                instance0.transform.position = transform.position + new Vector3(offSetX, offSetY);
                instance0.transform.localScale *= scaleRate;

                GameObject instance1 = GameObject.Instantiate(debri);
                instance1.transform.position = transform.position + new Vector3(offSetX, offSetY);
                instance1.transform.localScale *= scaleRate;

                yield return new WaitForSeconds(0.05f);
            }

            // Eight waits of 0.05 s put this about 0.4 s after defeat. Destroying the parent also
            // removes this child and its coroutine.
            Destroy(enemyBody);
        }

    }
}
