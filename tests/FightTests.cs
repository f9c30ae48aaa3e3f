using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : SceneTest
{
    MoveMentScript player;
    Animator playerAnim;
    InGameButtonFunctionality buttons;
    Joystick stick;

    static GameObject Part(string name, GameObject parent, string tag)
    {
        GameObject part = Obj(name, parent, tag);
        part.AddComponent<Collider>();
        return part;
    }

    static GameObject Hidden(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = parent == null ? Obj(name, null, tag) : Obj(name, parent, tag);
        go.SetActive(false);
        if (tag != null) go.AddComponent<Collider>();
        return go;
    }

    /// <summary>A fight scene: sound, slow motion, the enemies' sides, the main camera, the
    /// joystick, the attack buttons and the player with its model and weapons.</summary>
    void Player(Vector3 at = default(Vector3))
    {
        Sound();
        Build<SlowMotionScript>();
        Build<EnemyPosAllocation>();
        Build<Camera>(null, "Main Camera", "MainCamera");
        stick = Build<Joystick>(null, "Single Joystick");
        // The buttons' camera sees 8.33 x 5 world units each way from its centre; the three pads
        // lie at x = 5, 6.5 and 8, y = -3.
        buttons = Build<InGameButtonFunctionality>(b =>
        {
            b.gameObject.AddComponent<Camera>();
            b.kickButtonUp = b.punchButtonUp = b.backKickUp = new Sprite();
            b.kickButtonDown = b.punchButtonDown = b.backKickDown = new Sprite();
            Collider2D[] pads = Enumerable.Range(0, 3).Select(i =>
            {
                Collider2D pad = Build<Collider2D>(c => c.gameObject.AddComponent<SpriteRenderer>());
                pad.transform.position = new Vector3(5 + i * 1.5f, -3, 0);
                return pad;
            }).ToArray();
            b.frontKickButton = pads[0]; b.punchButton = pads[1]; b.backKickButton = pads[2];
        });
        GameObject root = Obj("Player_Ragdoll", null, "Player");
        root.transform.position = at;
        GameObject model = Obj("model", root);
        playerAnim = model.AddComponent<Animator>();
        model.AddComponent<PlayerReactionScript>();
        player = root.AddComponent<MoveMentScript>();
        root.AddComponent<PlayerHealthScript>();
        root.AddComponent<PlayerDestroyScript>().shadowProjector = Obj("shadow", root);
        player.hashIdObj = root.AddComponent<HashIds>();
        player.playerAnimator = playerAnim;
        player.joy = stick;
        player.buttonObj = buttons;
        player.baseBallBat = Hidden("bat", root);
        player.sword = Hidden("sword", root);
        Part("SwordCollider", player.sword, "SwordCollider").AddComponent<CountingWeaponAttack>();
        player.logWeapon = Hidden("log", root);
        player.minDistance = 2;
        root.SetActive(true);
    }

    PlayerHealthScript Health { get { return player.GetComponent<PlayerHealthScript>(); } }

    void Touch(Collider other) { player.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", other); }

    /// <summary>An enemy as its prefab is made: the root with its AI and health, the "vill" model
    /// with its animator, reactions and colliders.</summary>
    static EnemyMovement Enemy(Vector3 at, System.Action<EnemyMovement> kind = null, string name = "Enemy")
    {
        GameObject root = Obj(name, null, "Enemy");
        root.transform.position = at;
        EnemyMovement enemy = root.AddComponent<EnemyMovement>();
        root.AddComponent<NavMeshAgent>();
        root.AddComponent<HealthScript>();
        root.AddComponent<EnemyIdentifier>();
        GameObject vill = Part("vill", root, "Enemy");
        enemy.anim = vill.AddComponent<Animator>();
        vill.AddComponent<Rigidbody>();
        vill.AddComponent<MakeColliderTrigger>().colliders = new[] { vill.GetComponent<Collider>() };
        EnemyAnimations reactions = vill.AddComponent<EnemyAnimations>();
        reactions.shadowProjector = Obj("shadow", root);
        reactions.bloodParticle = Hidden("blood");
        reactions.bloodParticle.AddComponent<ParticlesScript>();
        reactions.particleHeadPos = reactions.particleAbdomenPos = vill.transform;
        root.AddComponent<LookAtPlayer>().enemyAnimator = enemy.anim;
        enemy.normal = enemy.punch = true;
        if (kind != null) kind(enemy);
        root.SetActive(true);
        return enemy;
    }

    static void Hit(EnemyMovement enemy, GameObject part) { enemy.animationObj.gameObject.SendMessage("OnTriggerEnter", part.GetComponent<Collider>()); }

    static Touch Finger(float x, float y, TouchPhase phase) { return new Touch { position = new Vector2(x, y), phase = phase }; }

    [Fact]
    public void TouchControls_JoystickGivesDirectionsAndTheButtonsGiveAttacks()
    {
        Player();
        stick.gameObject.AddComponent<AdjustinPosOnScreen>();
        GameObject back = Obj("JoystickBack");
        back.AddComponent<GUITexture>();
        back.AddComponent<AdjustingPositionOfJoystickBack>();
        back.SetActive(true);
        Assert.Equal(new Rect(10, 10, 200, 200), stick.guiTexture.pixelInset);
        Engine.Frame();
        Engine.Run(0.1f);
        Assert.Equal(stick.guiTexture.pixelInset, back.GetComponent<GUITexture>().pixelInset);
        Assert.Equal(stick.transform.position, back.transform.position);

        // The joystick's area is 74..274 x 48.4..248.4 pixels on a 1280 x 768 screen.
        Engine.Touches(Finger(254, 148.4f, TouchPhase.Began));
        Engine.Frame();
        Assert.Equal(0.8f, stick.position.x, 3);
        Engine.Frame();
        Assert.True(buttons.moveRight);
        Engine.Touches(Finger(244, 208.4f, TouchPhase.Moved));
        Engine.Run(0.04f);
        Assert.True(buttons.upRight);
        Assert.False(buttons.moveRight || buttons.moveUp);
        Engine.Touches(Finger(104, 78.4f, TouchPhase.Moved));
        Engine.Run(0.04f);
        Assert.True(buttons.downLeft);
        Engine.Touches(Finger(104, 78.4f, TouchPhase.Ended));
        Engine.Run(0.04f);
        Assert.Equal(0f, stick.position.x);
        Assert.False(buttons.downLeft);

        Sprite down = buttons.kickButtonDown;
        Collider2D[] pads = { buttons.frontKickButton, buttons.punchButton, buttons.backKickButton };
        Engine.Touches(Finger(1024, 153.6f, TouchPhase.Began));
        Engine.Frame();
        Assert.True(buttons.frontKick);
        Assert.Same(down, pads[0].GetComponent<SpriteRenderer>().sprite);
        Engine.Touches(Finger(1024, 153.6f, TouchPhase.Stationary));
        Engine.Frame();
        Assert.False(buttons.frontKick);
        Engine.Touches(Finger(1024 + 1.5f * 76.8f, 153.6f, TouchPhase.Began));
        Engine.Frame();
        Assert.True(buttons.punch1 && !buttons.frontKick);
        Assert.Same(down, pads[1].GetComponent<SpriteRenderer>().sprite);
        Engine.Touches(Finger(1024 + 3 * 76.8f, 153.6f, TouchPhase.Began));
        Engine.Frame();
        Assert.True(buttons.backKick);
        Engine.Touches(Finger(1024 + 3 * 76.8f, 153.6f, TouchPhase.Ended));
        Engine.Frame();
        Assert.False(buttons.punch1 || buttons.backKick);
        Assert.All(pads, p => Assert.Same(buttons.kickButtonUp, p.GetComponent<SpriteRenderer>().sprite));
        Screen.width = 700;
        Assert.Equal(120, Build<GUITexture>().gameObject.AddComponent<AdjustinPosOnScreen>().guiTexture.pixelInset.width);
    }
}
