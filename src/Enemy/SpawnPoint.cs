/*
 * Once the main camera has drawn this spawner, it launches a random enemy prefab every spawnSpan
 * seconds toward the player's side. It also swaps its own sprite as the HP of the EnemyCore on its
 * first child drops, and calls SwitchON on the SwitchDoor object when that HP reaches zero. Start
 * finds the Player and SwitchDoor objects by name and reads child 0, so all of these must exist.
 * The spawn timer, sprite checks and door check all run in Update after the visibility gate.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Enemy
{
    public class SpawnPoint : MonoBehaviour
    {
        [SerializeField] List<GameObject> enemyList;
        [SerializeField] float spawnSpan = 10.0f;
        /// <summary>
        /// Only x is rewritten before each spawn, so y keeps its inspector value and gives each
        /// launch an upward part.
        /// </summary>
        [SerializeField] Vector2 spawnDir = new Vector2(-1, 1);
        [SerializeField] float power = 5f;
        [SerializeField] float spawnOffSetY = 1f;
        [SerializeField] int damagedHP_1;
        [SerializeField] int damagedHP_2;
        [SerializeField] Sprite machine_MaxHP;
        [SerializeField] Sprite machine_Damaged_1;
        [SerializeField] Sprite machine_Damaged_2;

        int listNum;

        float timer;

        Vector2 toPlayerDir;

        VisibleCheck visibleCheck_cs;
        SpriteRenderer sr;
        GameObject player;
        Switch_Door switch_Door_cs;
        EnemyCore enemyCore_cs;

        // Start is called before the first frame update
        void Start()
        {
            player = GameObject.Find("Player");
            switch_Door_cs = GameObject.Find("SwitchDoor").GetComponent<Switch_Door>();
            visibleCheck_cs = GetComponent<VisibleCheck>();
            sr = GetComponent<SpriteRenderer>();
            enemyCore_cs = transform.GetChild(0).GetComponent<EnemyCore>();
            listNum = enemyList.Count;
        }

        // Update is called once per frame
        void Update()
        {
            if (!visibleCheck_cs.GetIsRendered())
            {
                return;
            }

            timer += Time.deltaTime;

            // The timer grows only on frames where the spawner counts as rendered. With the
            // default 10, the first spawn comes after 10 seconds of such frames.
            if (timer >= spawnSpan)
            {
                toPlayerDir = player.transform.position - transform.position;

                if (toPlayerDir.x > 0)
                {
                    spawnDir.x = 1;
                }
                else
                {
                    spawnDir.x = -1;
                }

                // The int overload of Random.Range excludes its upper bound, so any index from 0
                // to Count-1 can be chosen. The list needs at least one entry.
                int value = Random.Range(0, enemyList.Count);
                GameObject instance = Instantiate(enemyList[value]);
                instance.transform.position = transform.position + new Vector3(0, spawnOffSetY, 0);
                instance.GetComponent<Rigidbody2D>().AddForce(spawnDir.normalized * power, ForceMode2D.Impulse);//初速度の設定

                // Each spawned prefab needs a Rigidbody2D, a SpriteRenderer and a LayerChange
                // component. The sorting order of -1 draws it behind, and then LayerChange is
                // started.
                instance.GetComponent<SpriteRenderer>().sortingOrder = -1;
                instance.GetComponent<LayerChange>().StartLayerChange();

                timer = 0;
            }

            //体力に応じてスプライトを変更する
            if (enemyCore_cs.GetHP() <= damagedHP_2)
            {
                // The damagedHP_2 threshold is tested first, so it acts as the lower one; e.g.
                // with 20 and 10, HP 8 shows machine_Damaged_2 and HP 15 shows machine_Damaged_1.
                // The inequality check avoids reassigning the sprite every frame.
                if (sr.sprite != machine_Damaged_2)
                {
                    sr.sprite = machine_Damaged_2;
                }
            }
            else if (enemyCore_cs.GetHP() <= damagedHP_1)
            {
                if (sr.sprite != machine_Damaged_1)
                {
                    sr.sprite = machine_Damaged_1;
                }
            }

            //エネミーのHPが0以下になったらドアを開く
            if (enemyCore_cs.GetHP() <= 0)
            {
                // SwitchON is called again on every frame while the HP stays at or below zero.
                switch_Door_cs.SwitchON();
            }
        }
    }
}
