// The start: does the Unity host's part for the game's scripts. It registers the scenes that the editor
// would hold, built from the project's classes with blank sprites and clips and placeholder prefabs,
// plays the animation clips' part, and runs the frame loop from typed keys.
using System;
using System.Linq;
using Enemy;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    static GameObject attackEffect, special, sandDust, jumpEffect;

    /// <summary>Makes the placeholder prefabs and registers the scenes and the "Bomb" resource.</summary>
    public static void Register()
    {
        attackEffect = Prefab("AttackEffect", typeof(Attack_Effect), typeof(Destroy_Obj));
        sandDust = Prefab("Sand_Dust", typeof(Destroy_Obj));
        jumpEffect = Prefab("JumpEffect", typeof(Destroy_Obj));
        special = Prefab("PlayerSpecial", typeof(Rigidbody2D), typeof(PlayerSpecial), typeof(Cinemachine.CinemachineImpulseSource));
        special.tag = "Special";
        special.GetComponent<Rigidbody2D>().gravityScale = 0;
        Box(special, 1, 2, true);
        Resources.Add("Bomb", Prefab("Bomb", typeof(Bomb), typeof(BombClip)));

        SceneManager.Register("Title", () =>
        {
            Camera(Vector3.zero);
            Obj("TitleDirector", Vector3.zero, typeof(AudioSource), typeof(Title_SceneChangeDirector)).GetComponent<Title_SceneChangeDirector>().Set("click", Clip("click"));
        });
        SceneManager.Register("Select", () =>
        {
            Player(new Vector3(0, 0.3f, 0));
            Ground(new Vector3(0, -1, 0), 40);
            Obj("RetryPoint", new Vector3(0, 0.3f, 0));
            Box(Obj("TutorialTextCol", new Vector3(3, 0.5f, 0), typeof(TutorialTextCol)), 1, 2, true).GetComponent<TutorialTextCol>().Set("text", Text());
            Box(Obj("ClearFlgObj", new Vector3(4, 0.5f, 0), typeof(ClearFlgObj)), 1, 2, true);
            Box(Obj("Door", new Vector3(6, 0.5f, 0), typeof(Animator), typeof(AudioSource), typeof(Door)), 1, 2, true).GetComponent<Door>().Set("scene", "Perfect_1").Set("door", Clip("door"));
        });
        SceneManager.Register("Perfect_1", () =>
        {
            Player(new Vector3(-45, 0.3f, 0));
            Hud();
            Ground(new Vector3(-30, -1, 0), 60);
            Obj("RetryPoint", new Vector3(-45, 0.3f, 0));
            Box(Obj("PointLight", new Vector3(-42, 0.3f, 0), typeof(AudioSource), typeof(PointObj)), 0.5f, 0.5f, true).GetComponent<PointObj>().Set("pointValue", 10).Set("pointSE", Clip("point"));
            Enemy(new Vector3(-36, 0, 0));
            Obj("Stage_1_Text", Vector3.zero, typeof(Stage_1_Text)).GetComponent<Stage_1_Text>().Set("text", Text());
            Obj("StageDirector", Vector3.zero, typeof(Stage_SceneChangeDirector));
            Box(Obj("Goal", new Vector3(-28, 0.5f, 0), typeof(ClearScene)), 1, 2, true);
            Obj("BGM", Vector3.zero, typeof(AudioSource), typeof(BGM)).GetComponent<BGM>().Set("clearBGM", Clip("clear")).GetComponent<AudioSource>().clip = Clip("stage");
        });
        SceneManager.Register("Clear", () =>
        {
            Camera(Vector3.zero);
            Obj("MissionComplete", new Vector3(20, 2, 0), typeof(MissionComplete)).GetComponent<MissionComplete>().Set("text", Text());
            Obj("ClearDirector", Vector3.zero, typeof(Clear_SceneChangeDirector));
            Obj("BGM", Vector3.zero, typeof(AudioSource), typeof(BGM)).GetComponent<BGM>().Set("clearBGM", Clip("clear"));
            Obj("Tajiman", Vector3.zero, typeof(Tajiman)).GetComponent<Tajiman>().braderenCloud = Prefab("Cloud", typeof(Cloud));
        });
    }

    /// <summary>The player with its scripts, its two attack hitboxes (off until a clip turns one on) and the camera that follows it.</summary>
    public static GameObject Player(Vector3 at)
    {
        var player = Obj("Player", at, typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(Animator), typeof(AudioSource), typeof(KeyInputer),
            typeof(PlayerCore), typeof(Ground), typeof(PlayerMove), typeof(PlayerAttack), typeof(StateChange), typeof(PlayerDamageed), typeof(ColorDirector),
            typeof(Cinemachine.CinemachineImpulseSource), typeof(PlayerTest), typeof(Player_RetryPoint), typeof(PlayerMoveGroundCollider), typeof(PlayerClips));
        player.tag = "Player";
        player.GetComponent<CapsuleCollider2D>().size = new Vector2(0.8f, 1.6f);
        player.GetComponent<Ground>().Set("groundLayer", (LayerMask)LayerMask.GetMask("Ground"));
        player.GetComponent<PlayerMove>().Set("sand_Dust", sandDust).Set("jumpEffect", jumpEffect).Set("jumpSE", Clip("jump")).Set("touchdownSE", Clip("touchdown"));
        player.GetComponent<PlayerAttack>().Set("specialBullet", special).Set("attackSE", Clip("attack")).Set("specialSE", Clip("special"));
        player.GetComponent<StateChange>().Set("growSE", Clip("grow")).Set("decreasePoint", -5);
        player.GetComponent<PlayerDamageed>().Set("damageSE", Clip("damage"));
        foreach (var (name, offset) in new[] { ("SideAttack", new Vector3(0.9f, 0, 0)), ("UpAttack", new Vector3(0, 1.3f, 0)) })
        {
            var hitbox = Child(Obj(name, at + offset, typeof(Cinemachine.CinemachineImpulseSource), typeof(PassDamage)), player);
            hitbox.tag = "PL_Attack";
            hitbox.GetComponent<PassDamage>().Set("attackEffect", attackEffect);
            Box(hitbox, 1, 1, true).SetActive(false);
        }
        Child(Obj("PlayerPosition", at, typeof(PlayerPosition)), player);
        Child(Obj("Effect", at, typeof(Player_Effect_Transform)), player);
        Child(Camera(at), player);
        return player;
    }

    /// <summary>The hearts, the grow gauge and the state picture.</summary>
    public static void Hud()
    {
        var hp = Obj("HP", Vector3.zero, typeof(HpDirector));
        for (int i = 0; i < 7; i++)
        {
            Child(Obj("Heart" + i, Vector3.zero), hp);
        }
        Obj("PointGauge", Vector3.zero, typeof(Image), typeof(PointDirector));
        var panel = Obj("PointPanel", Vector3.zero, typeof(PointPanel));
        foreach (var name in new[] { "Frame", "Seed", "Bud", "Flower" })
        {
            Child(Obj(name, Vector3.zero), panel);
        }
    }

    /// <summary>An enemy body standing on ground, with its core child; a test adds the move script and knockback.</summary>
    public static GameObject Enemy(Vector3 at)
    {
        var body = Obj("Enemy", at, typeof(Rigidbody2D), typeof(CapsuleCollider2D), typeof(Animator), typeof(Ground), typeof(VisibleCheck), typeof(WallCheck));
        body.tag = "Enemy";
        body.GetComponent<Ground>().Set("groundLayer", (LayerMask)LayerMask.GetMask("Ground"));
        Box(Child(Obj("EnemyCore", at, typeof(EnemyCore), typeof(EnemyAttack), typeof(EnemyDefeat), typeof(DamageEffect)), body), 1, 1, true).tag = "Enemy";
        return body;
    }

    /// <summary>Solid ground on the Ground layer, 1 high, its top half a unit above at.</summary>
    public static GameObject Ground(Vector3 at, float width)
    {
        var ground = Box(Obj("Ground", at), width, 1, false);
        ground.tag = "Ground";
        ground.layer = LayerMask.NameToLayer("Ground");
        return ground;
    }

    /// <summary>An object with a blank sprite and the given components.</summary>
    public static GameObject Obj(string name, Vector3 at, params Type[] components)
    {
        var obj = new GameObject(name);
        obj.transform.position = at;
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "blank" };
        foreach (var type in components)
        {
            obj.AddComponent(type);
        }
        return obj;
    }

    public static GameObject Child(GameObject child, GameObject parent)
    {
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static GameObject Box(GameObject obj, float width, float height, bool trigger)
    {
        var box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return obj;
    }

    public static GameObject Prefab(string name, params Type[] components) => Engine.Prefab(Obj(name, Vector3.zero, components));

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    public static Text Text() => Obj("Text", Vector3.zero).AddComponent<Text>();

    static GameObject Camera(Vector3 at)
    {
        var camera = Obj("Main Camera", at, typeof(Camera));
        camera.tag = "MainCamera";
        return camera;
    }

    /// <summary>The scene, the player's position, HP, grow points and state, the enemies and bombs, and the UI text showing.</summary>
    public static string Status()
    {
        var status = "scene " + SceneManager.GetActiveScene().name;
        var core = GameObject.Find("Player")?.GetComponent<PlayerCore>();
        if (core != null)
        {
            status += $" | player {core.transform.position} HP {core.GetHP()} points {core.GetGrowPoint()} {(PlayerStateNum)(core.StateImage - 1)}";
            status += $" | enemies {UnityEngine.Object.FindObjectsOfType<EnemyCore>().Length} bombs {UnityEngine.Object.FindObjectsOfType<Bomb>().Length}";
        }
        var texts = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t != "");
        return status + string.Concat(texts.Select(t => " | " + t));
    }

    /// <summary>Starts at Title; each line holds the named keys for the given number of frames at 60 a second.</summary>
    static void Main()
    {
        Register();
        SceneManager.LoadScene("Title");
        Engine.Frame();
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = words.Length > 0 && int.TryParse(words[^1], out var count) ? count : 1;
            foreach (var word in words.Where(w => !int.TryParse(w, out _)))
            {
                if (Enum.TryParse<KeyCode>(word, true, out var key))
                {
                    Input.Press(key);
                }
                else
                {
                    Console.WriteLine("unknown key " + word);
                }
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            Input.ReleaseAll();
            Console.WriteLine(Status());
        }
    }
}

/// <summary>The player's clips' part: an attack trigger turns its hitbox on for a moment, "Special" fires bulletShot, a growth calls AddState.</summary>
public class PlayerClips : MonoBehaviour
{
    float hitboxTime;

    void Update()
    {
        var animator = GetComponent<Animator>();
        for (int i = 0; i < 2; i++)
        {
            var trigger = i == 0 ? "PL_SideAttack" : "PL_UpAttack";
            if (animator.GetBool(trigger))
            {
                animator.ResetTrigger(trigger);
                transform.GetChild(i).gameObject.SetActive(true);
                hitboxTime = 0.2f;
            }
        }
        if ((hitboxTime -= Time.deltaTime) <= 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
        }
        if (animator.GetBool("Special"))
        {
            animator.ResetTrigger("Special");
            GetComponent<PlayerAttack>().bulletShot();
        }
        if (animator.GetBool("Change_Trigger"))
        {
            animator.ResetTrigger("Change_Trigger");
            GetComponent<StateChange>().AddState();
        }
    }
}

/// <summary>The explosion clip's part: its last frame calls DestroyBomb.</summary>
public class BombClip : MonoBehaviour
{
    float time;

    void Update()
    {
        if ((time += Time.deltaTime) >= 0.5f)
        {
            GetComponent<Bomb>().DestroyBomb();
        }
    }
}
