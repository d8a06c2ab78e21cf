/*
 * Picks a tutorial line each frame from the player's x position. The checks run in order, the
 * first open range containing x wins, and a position outside every range clears the text. The
 * Player object is looked up once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage_1_Text : MonoBehaviour
{
    [SerializeField] Text text;

    Transform player;

    void Start()
    {
        //*********************
        // プレイヤー取得
        //*********************
        player = GameObject.Find("Player").transform;
    }

    void Update()
    {
        TextDenote();
    }

    //*****************************
    // プレイヤーの場所依存でテキスト変更
    //*****************************
    void TextDenote()
    {
        // 移動
        if (player.position.x > -52 && player.position.x < -38)
        {
            // Ranges are open at both ends, so an x exactly on a boundary such as -38 or -32
            // matches neither neighbour and blanks the text at that point.
            text.text = "←→キー 移動";
            return;
        }
        // 工場の説明CHAP1
        if (player.position.x > -38 && player.position.x < -32)
        {
            text.text = "近頃、この町で異様な程ゴミが増えてきている...";
            return;
        }
        // 工場の説明CHAP2
        if (player.position.x > -32 && player.position.x < -26)
        {
            text.text = "ウワサによるとこの工場には";
            return;
        }
        // 工場の説明CHAP3
        if (player.position.x > -26 && player.position.x < -18)
        {
            text.text = "ゴミをふやしているキカイがあるとかないとか...";
            return;
        }
        // 工場の説明CHAP4
        if (player.position.x > -18 && player.position.x < -15)
        {
            text.text = "ボクがこの状況を何とかしなきゃ！";
            return;
        }
        // ジャンプの説明
        if (player.position.x > -14 && player.position.x < -7)
        {
            // No range covers -15 to -14, so the text goes empty briefly between the last story
            // line and this hint.
            text.text = "Spaseキー　ジャンプ";
            return;
        }
        // 攻撃の説明
        if (player.position.x > -7 && player.position.x < -2)
        {
            text.text = "Zキー　攻撃";
            return;
        }
        // 上攻撃の説明
        if (player.position.x > 7 && player.position.x < 13)
        {
            // From -2 to 7 no range applies, so the stretch after the attack hint shows nothing.
            text.text = "↑キー ＋ Zキー  上攻撃";
            return;
        }
        // エナジーの説明
        if (player.position.x > 13 && player.position.x < 21)
        {
            text.text = "これは成長エナジー！たくさん集めて進化しよう！";
            return;
        }
        // エナジーゲージの説明
        if (player.position.x > 22 && player.position.x < 25)
        {
            // The gap from 21 to 22 shows nothing between the energy line and this one.
            text.text = "左上のゲージをいっぱいにすると進化できる！";
            return;
        }
        // エナジー獲得の説明
        if (player.position.x > 25 && player.position.x < 37)
        {
            text.text = "敵を攻撃してもエナジーは溜まるぞ！";
            return;
        }
        // 進化の説明
        if (player.position.x > 37 && player.position.x < 40)
        {
            text.text = "Cキー　進化";
            return;
        }
        // 進化後の説明CHAP1
        if (player.position.x > 45 && player.position.x < 65)
        {
            // From 40 to 45 no range applies, so the text is empty between the evolve prompt and
            // this line.
            text.text = "進化すると2段ジャンプできるようになるぞ！";
            return;
        }
        // 進化後の説明CHAP2
        if (player.position.x > 65 && player.position.x < 86)
        {
            text.text = "死んだときこの場所から復活できる！";
            return;
        }
        // さらに進化
        if (player.position.x > 86 && player.position.x < 92)
        {
            text.text = "Cキー　さらに進化";
            return;
        }
        // 必殺技
        if (player.position.x > 92 && player.position.x < 98)
        {
            text.text = "Xキー　必殺技";
            return;
        }
        // 花の説明
        if (player.position.x > 98 && player.position.x < 115)
        {
            text.text = "花状態には時間制限があるので気を付けよう！";
            return;
        }
        // キカイの説明
        if (player.position.x > 132 && player.position.x < 140)
        {
            // Nothing is shown from 115 to 132 before this line.
            text.text = "これが例のキカイ？...壊さなきゃ！！";
            return;
        }
        // 次のステージヘ
        if (player.position.x > 156 && player.position.x < 160)
        {
            text.text = "このボタンはさっきの場所のボタンに繋がってる...？";
            return;
        }
        // 次のステージ
        if (player.position.x > 165 && player.position.x < 172)
        {
            // The stretches 140 to 156 and 160 to 165 are blank; this last range covers 165 to
            // 172.
            text.text = "↑キー 扉に入る";
            return;
        }

        // Reached when no range matched; for example x = 0 or x = 200 ends here with an empty
        // string.
        text.text = "";
    }
}
