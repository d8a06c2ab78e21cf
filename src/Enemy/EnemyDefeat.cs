/*
 * Polls EnemyCore on this object every frame. Once it reports defeat, spawns the "Bomb" prefab
 * from Resources offSetY above this object and destroys the parent body, which also removes this
 * child.
 */
using UnityEngine;

namespace Enemy
{
    public class EnemyDefeat : MonoBehaviour
    {
        [SerializeField] private float offSetY = 0.5f;

        EnemyCore enemyCore;
        GameObject enemyBody;

        GameObject bomb;

        void Start()
        {
            enemyBody = this.transform.parent.gameObject; //親を取得し、
            enemyCore = GetComponent<EnemyCore>();
            bomb = (GameObject)Resources.Load("Bomb");
        }

        void Update()
        {
            if (enemyCore.GetIsDefeat())
            {
                GameObject b = Instantiate(bomb);
                b.transform.position = this.gameObject.transform.position + new Vector3(0, offSetY, 0);

                Debug.Log("Enemy Defeat");

                Destroy(enemyBody);
            }
        }
    }
}
