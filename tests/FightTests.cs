using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Builders of the fight scenes: the player, enemies and the boss.</summary>
public abstract class FightScene : SceneTest
{
    protected MoveMentScript player;
    protected Animator playerAnim;
    protected InGameButtonFunctionality buttons;
    protected Joystick stick;

    /// <summary>
    /// The tests pass this Collider as the argument of OnTriggerEnter, and the tag is what tells a
    /// leg, hand, blade, pickup or health box apart in each case.
    /// </summary>
    protected static GameObject Part(string name, GameObject parent, string tag)
    {
        GameObject part = Obj(name, parent, tag);
        part.AddComponent<Collider>();
        return part;
    }

    /// <summary>
    /// Weapons, pickups and blood effects start hidden, and the tests read activeSelf to see which
    /// ones the scripts have shown or hidden.
    /// </summary>
    protected static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>A fight scene: sound, slow motion, the enemies' sides, the main camera, the
    /// joystick, the attack buttons and the player with its model and weapons.</summary>
    protected void Player(Vector3 at = default(Vector3))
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
            // At 76.8 pixels per world unit on the default 1280 x 768 screen (640 / 8.33 or 384 /
            // 5), the pad at (5, -3) lands on pixel (1024, 153.6), and each following pad is 1.5 x
            // 76.8 = 115.2 pixels further right; these are the figures the touch test taps.
            b.gameObject.AddComponent<Camera>();
            // All three pads share one up sprite and one down sprite, so a test can check any pad
            // against kickButtonDown or kickButtonUp with Assert.Same.
            b.kickButtonUp = b.punchButtonUp = b.backKickUp = new Sprite();
            b.kickButtonDown = b.punchButtonDown = b.backKickDown = new Sprite();
            Collider2D[] pads = Enumerable.Range(0, 3).Select(i =>
            {
                // Each pad needs a SpriteRenderer, because the touch test checks that a press
                // swaps its sprite to the down one and that a release puts the up one back.
                Collider2D pad = Build<Collider2D>(c => c.gameObject.AddComponent<SpriteRenderer>());
                pad.transform.position = new Vector3(5 + i * 1.5f, -3, 0);
                return pad;
            }).ToArray();
            // From left to right the pads are front kick, punch and back kick, at x = 5, 6.5 and
            // 8.
            b.frontKickButton = pads[0]; b.punchButton = pads[1]; b.backKickButton = pads[2];
        });
        // Touch sends to the root's first child, so "model" has to be the first object made under
        // this root.
        GameObject root = Obj("Player_Ragdoll", null, "Player");
        root.transform.position = at;
        GameObject model = Obj("model", root);
        // The Animator and PlayerReactionScript sit on the model, which is where Touch delivers
        // fists, pickups and health boxes.
        playerAnim = model.AddComponent<Animator>();
        model.AddComponent<PlayerReactionScript>();
        player = root.AddComponent<MoveMentScript>();
        root.AddComponent<PlayerHealthScript>();
        // The death test checks that this shadow child is hidden.
        root.AddComponent<PlayerDestroyScript>().shadowProjector = Obj("shadow", root);
        player.hashIdObj = root.AddComponent<HashIds>();
        player.playerAnimator = playerAnim;
        player.joy = stick;
        player.buttonObj = buttons;
        player.baseBallBat = Hidden("bat", root);
        player.sword = Hidden("sword", root);
        // The sword's only child is the blade that the wear and hit tests strike with, through
        // GetChild(0) of the sword.
        Part("SwordCollider", player.sword, "SwordCollider").AddComponent<CountingWeaponAttack>();
        player.logWeapon = Hidden("log", root);
        player.minDistance = 2;
        // The root is activated last, once every reference above is set.
        root.SetActive(true);
    }

    protected PlayerHealthScript Health { get { return player.GetComponent<PlayerHealthScript>(); } }

    /// <summary>
    /// GetChild(0) is "model", the first child that Player makes.
    /// </summary>
    protected void Touch(Collider other) { player.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", other); }

    /// <summary>A character's model: its animator, body and the collider that its death turns off.</summary>
    static GameObject Model(string name, GameObject root)
    {
        // After a death the hit tests check that this collider is off and that the Rigidbody no
        // longer detects collisions.
        GameObject model = Part(name, root, "Enemy");
        model.AddComponent<Animator>();
        model.AddComponent<Rigidbody>();
        model.AddComponent<MakeColliderTrigger>().colliders = new[] { model.GetComponent<Collider>() };
        return model;
    }

    /// <summary>An enemy as its prefab is made: the root with its AI and health, the "vill" model
    /// with its animator, reactions and colliders.</summary>
    protected static EnemyMovement Enemy(Vector3 at, System.Action<EnemyMovement> kind = null)
    {
        GameObject root = Obj("Enemy", null, "Enemy");
        root.transform.position = at;
        // NavMeshAgent, HealthScript and EnemyIdentifier sit on the root beside the AI script.
        EnemyMovement enemy = root.AddComponent<EnemyMovement>();
        root.AddComponent<NavMeshAgent>();
        root.AddComponent<HealthScript>();
        root.AddComponent<EnemyIdentifier>();
        GameObject vill = Model("vill", root);
        enemy.anim = vill.GetComponent<Animator>();
        EnemyAnimations reactions = vill.AddComponent<EnemyAnimations>();
        reactions.shadowProjector = Obj("shadow", root);
        // The blood object is an inactive template. The hit test counts the active "blood(Clone)"
        // objects, one per blow.
        reactions.bloodParticle = Hidden("blood");
        reactions.bloodParticle.AddComponent<ParticlesScript>();
        // Both particle spots are the model's own transform, so the effects appear where the enemy
        // stands.
        reactions.particleHeadPos = reactions.particleAbdomenPos = vill.transform;
        root.AddComponent<LookAtPlayer>().enemyAnimator = enemy.anim;
        // This is a normal enemy that punches. The tests expect it to start with 30 health, take 2
        // from the player per punch and wait 3 to 4 seconds between attacks.
        enemy.normal = enemy.punch = true;
        // kind runs before the root is activated, so the difficulty and weapon flags are final by
        // then.
        if (kind != null) kind(enemy);
        root.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// The tests expect a hard enemy to have 40 health and an attackTimeLimit between 2 and 3
    /// seconds.
    /// </summary>
    protected static void Hard(EnemyMovement e) { e.normal = false; e.hard = true; }

    /// <summary>
    /// The blow goes to the object behind the enemy's animationObj, which the builder never
    /// assigns; the tests call Hit only after at least one frame has run.
    /// </summary>
    protected static void Hit(EnemyMovement enemy, GameObject part) { enemy.animationObj.gameObject.SendMessage("OnTriggerEnter", part.GetComponent<Collider>()); }

    /// <summary>The boss as its scene places it: the "BigBoss" model, the bat and hammer it can
    /// hold and the two pickups it can go for.</summary>
    protected static BossMovement Boss(Vector3 at)
    {
        GameObject root = Obj("BossRagdoll", null, "Enemy");
        root.transform.position = at;
        BossMovement boss = root.AddComponent<BossMovement>();
        root.AddComponent<NavMeshAgent>();
        // Going by the asserts the boss has 100 health: 86 left after the blows gives a bar of
        // 0.86.
        root.AddComponent<HealthScript>();
        GameObject model = Model("BigBoss", root);
        boss.anim = model.GetComponent<Animator>();
        BossAnimation hits = model.AddComponent<BossAnimation>();
        hits.shadowProjector = Obj("shadow", root);
        hits.bloodParticle = Hidden("blood");
        hits.particlePos = hits.particleDownPos = model.transform;
        root.AddComponent<BossLookingPlayer>().enemyAnimator = boss.anim;
        // The held weapons are hidden children. The pickups are hidden standalone objects, which
        // the boss test moves into place and expects the boss to show as its health drops.
        boss.baseBallBat = Hidden("bat", root);
        boss.hammerWeapon = Hidden("hammer", root);
        boss.baseBallBatPickup = Hidden("batPickup");
        boss.hammerWeaponPickup = Hidden("hammerPickup");
        // The boss starts with punches, whose power the tests expect to be
        // BossAttackPower.PUNCH_VALUE.
        boss.punch = true;
        root.SetActive(true);
        return boss;
    }
}

public class FightTests : FightScene
{
    /// <summary>
    /// fingerId stays 0 on every touch made here, including the second finger of the two-finger
    /// case.
    /// </summary>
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
        // After a frame and 0.1 s, the back's inset and position match the stick's.
        Assert.Equal(stick.guiTexture.pixelInset, back.GetComponent<GUITexture>().pixelInset);
        Assert.Equal(stick.transform.position, back.transform.position);

        // The joystick's area is 74..274 x 48.4..248.4 pixels on a 1280 x 768 screen.
        Engine.Touches(Finger(254, 148.4f, TouchPhase.Began));
        // The touch is 254 - 174 = 80 pixels right of the area's centre (174, 148.4), out of a
        // half-width of 100, which gives 0.8 on x.
        Engine.Frame();
        Assert.Equal(0.8f, stick.position.x, 3);
        Engine.Frame();
        Assert.True(buttons.moveRight);
        // (244, 208.4) gives 0.7 right and 0.6 up, a diagonal, so only upRight holds and the
        // straight flags are off.
        Engine.Touches(Finger(244, 208.4f, TouchPhase.Moved));
        Engine.Run(0.04f);
        Assert.True(buttons.upRight);
        Assert.False(buttons.moveRight || buttons.moveUp);
        // (104, 78.4) gives -0.7 on both axes, down and to the left.
        Engine.Touches(Finger(104, 78.4f, TouchPhase.Moved));
        Engine.Run(0.04f);
        Assert.True(buttons.downLeft);
        // Lifting the finger centres the stick and clears the direction flag.
        Engine.Touches(Finger(104, 78.4f, TouchPhase.Ended));
        Engine.Run(0.04f);
        Assert.Equal(0f, stick.position.x);
        Assert.False(buttons.downLeft);

        Sprite down = buttons.kickButtonDown;
        Collider2D[] pads = { buttons.frontKickButton, buttons.punchButton, buttons.backKickButton };
        // (1024, 153.6) is the centre of the front-kick pad. Once the finger turns stationary,
        // frontKick reads false again a frame later.
        Engine.Touches(Finger(1024, 153.6f, TouchPhase.Began));
        Engine.Frame();
        Assert.True(buttons.frontKick);
        Assert.Same(down, pads[0].GetComponent<SpriteRenderer>().sprite);
        Engine.Touches(Finger(1024, 153.6f, TouchPhase.Stationary));
        Engine.Frame();
        Assert.False(buttons.frontKick);
        // 1024 + 115.2 = 1139.2 is the punch pad. A new press there sets punch1, and frontKick
        // stays off.
        Engine.Touches(Finger(1024 + 1.5f * 76.8f, 153.6f, TouchPhase.Began));
        Engine.Frame();
        Assert.True(buttons.punch1 && !buttons.frontKick);
        Assert.Same(down, pads[1].GetComponent<SpriteRenderer>().sprite);
        // 1024 + 230.4 = 1254.4 is the back-kick pad.
        Engine.Touches(Finger(1024 + 3 * 76.8f, 153.6f, TouchPhase.Began));
        Engine.Frame();
        Assert.True(buttons.backKick);
        // Ending the touch clears punch1 and backKick and puts every pad back on the up sprite.
        Engine.Touches(Finger(1024 + 3 * 76.8f, 153.6f, TouchPhase.Ended));
        Engine.Frame();
        Assert.False(buttons.punch1 || buttons.backKick);
        Assert.All(pads, p => Assert.Same(buttons.kickButtonUp, p.GetComponent<SpriteRenderer>().sprite));
        // A tap below and left of the punch button presses nothing.
        Engine.Touches(Finger(1024 + 0.8f * 76.8f, 153.6f - 0.8f * 76.8f, TouchPhase.Began));
        // That point is 0.7 units left of and 0.8 below the punch pad's centre, and 0.8 right of
        // and 0.8 below the front kick's.
        Engine.Frame();
        Assert.False(buttons.punch1);
        // A second finger joins the kick button's touch: the kick does not stay on.
        Engine.Touches(Finger(1024, 153.6f, TouchPhase.Began));
        Engine.Frame();
        // The kick finger is now stationary while another begins at (640, 500), away from every
        // pad, and frontKick is off after 0.04 s.
        Engine.Touches(Finger(1024, 153.6f, TouchPhase.Stationary), Finger(640, 500, TouchPhase.Began));
        Engine.Run(0.04f);
        Assert.False(buttons.frontKick);
        Screen.width = 700;
        // On a 700-pixel-wide screen, the test expects a new AdjustinPosOnScreen to give an inset
        // 120 pixels wide.
        Assert.Equal(120, Build<GUITexture>().gameObject.AddComponent<AdjustinPosOnScreen>().guiTexture.pixelInset.width);
    }

    [Fact]
    public void Movement_FollowsTheStickFromTheCameraFacesTheWayAndSlowsInTheAir()
    {
        Player();
        // Turned 90 degrees about y, the camera faces +x and its right is -z, so stick up should
        // move the player along +x and stick left along +z.
        GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Frame();
        stick.position = new Vector2(0, 0.8f);
        Engine.Run(1f);
        // The asserts fit 5 units per second times the stick's length: 0.8 x 5 x 1 s = 4 along x,
        // and later 1 x 5 x 1 s = 5 along z.
        Assert.Equal(4f, player.transform.position.x, 1);
        Assert.Equal(0f, player.transform.position.y, 3);
        Assert.True(playerAnim.GetBool("Walk"));
        Assert.Equal(1f, player.transform.forward.x, 2);

        stick.position = new Vector2(-1, 0);
        Engine.Run(1f);
        Assert.Equal(5f, player.transform.position.z, 1);
        Assert.Equal(1f, player.transform.forward.z, 2);
        stick.position = Vector2.zero;
        Engine.Frame();
        Assert.False(playerAnim.GetBool("Walk"));
        Vector3 stopped = player.transform.position;
        Engine.Run(0.5f);
        // Assert.Equal on Vector3 goes through its Equals, which allows a difference of up to
        // 1e-5.
        Assert.Equal(stopped, player.transform.position);

        // isGrounded is set by hand. Off the ground a full stick covers 2.5 units in a second,
        // half the ground speed, while the player falls below y = -1.
        player.GetComponent<CharacterController>().isGrounded = false;
        stick.position = new Vector2(0, 1);
        Engine.Run(1f);
        Assert.Equal(2.5f, player.transform.position.x - stopped.x, 1);
        Assert.True(player.transform.position.y < -1);
        player.GetComponent<CharacterController>().isGrounded = true;
        Engine.Frame();
        // Landing again zeroes the vertical velocity.
        Assert.Equal(0f, player.velocity.y);
    }

    [Fact]
    public void Movement_APickedUpWeaponIsTheOnlyOneShown()
    {
        Player();
        Engine.Frame();
        GameObject[] weapons = { player.sword, player.baseBallBat, player.logWeapon };
        // The fourth pickup is a sword again, so i % 3 wraps to the first weapon: 3 % 3 = 0.
        string[] pickups = { "Sword", "BaseBallBat", "Log", "Sword" };
        for (int i = 0; i < 4; i++)
        {
            Touch(Part("pickup", null, pickups[i]).GetComponent<Collider>());
            Engine.Frame();
            // This compares the whole shown/hidden pattern, so the picked weapon is active and the
            // other two are hidden.
            Assert.Equal(weapons.Select((w, n) => n == i % 3), weapons.Select(w => w.activeSelf));
            Assert.True(player.weaponActivated);
        }
    }

    [Fact]
    public void Attacks_SetTheirFlagsAndTriggersUnlessAnAttackPlaysAndTurnToANearTarget()
    {
        Player();
        GameObject target = Placed("target", new Vector3(1.5f, 0, 0));
        // EnemyPosition.enemy is the static target, placed 1.5 units along +x.
        EnemyPosition.enemy = target.transform;
        Engine.Frame();
        buttons.frontKick = true;
        // The button flags are cleared by hand after one frame, so each press lasts exactly one
        // frame.
        Engine.Frame();
        buttons.frontKick = false;
        Assert.True(MoveMentScript.Kick && MoveMentScript.Attacking && playerAnim.GetBool("Kick"));
        Assert.Equal(1f, player.transform.forward.x, 2);
        // Attacking stays on through 0.6 s and is off by 0.7 s.
        Engine.Run(0.6f);
        Assert.True(MoveMentScript.Attacking);
        Engine.Run(0.1f);
        Assert.False(MoveMentScript.Attacking);

        target.transform.position = new Vector3(0, 0, -3);
        // While the animator is in "frontKick", punch and back-kick presses set nothing, and the
        // player does not turn to the target now at z = -3.
        playerAnim.currentState = "frontKick";
        Engine.Run(2f);
        buttons.punch1 = buttons.backKick = true;
        Engine.Frame();
        buttons.punch1 = buttons.backKick = false;
        Assert.False(MoveMentScript.Punch || MoveMentScript.Punch2 || MoveMentScript.BackKick);
        Assert.Equal(1f, player.transform.forward.x, 2);

        playerAnim.currentState = "";
        // With the state cleared and 2 s passed, the same presses give one of the two punch flags
        // and the back kick.
        Engine.Run(2f);
        buttons.punch1 = buttons.backKick = true;
        Engine.Frame();
        buttons.punch1 = buttons.backKick = false;
        Assert.True(MoveMentScript.Punch || MoveMentScript.Punch2);
        Assert.True(MoveMentScript.BackKick && playerAnim.GetBool("BackKick"));

        // With a weapon held, the punch button gives a weapon attack instead.
        player.weaponActivated = true;
        Engine.Run(2f);
        buttons.punch1 = true;
        Engine.Frame();
        Assert.True(MoveMentScript.WeaponAttack && playerAnim.GetBool("Weapon"));
    }

    [Fact]
    public void PlayerHit_TakesTheAttackersPowerOnceAndReactsAfterItsOwnAttack()
    {
        Player();
        EnemyMovement enemy = Enemy(new Vector3(0, 0, 20));
        Engine.Frame();
        GameObject hand = Part("hand", enemy.gameObject, "Enemy");
        // Attacked marks the enemy's blow as live. The second touch of the same fist takes nothing
        // more, leaving 30 - 2 = 28.
        enemy.Attacked = true;
        MoveMentScript.Attacking = true;
        Touch(hand.GetComponent<Collider>());
        Touch(hand.GetComponent<Collider>());
        Assert.Equal(28f, Health.healthValue);
        Assert.True(Source("playerHit").isPlaying);
        // GetPunched waits while MoveMentScript.Attacking is on and is set on the first frame
        // after it ends.
        Engine.Frame();
        Assert.False(playerAnim.GetBool("GetPunched"));
        MoveMentScript.Attacking = false;
        Engine.Frame();
        Assert.True(playerAnim.GetBool("GetPunched"));

        GameObject boss = Obj("BossRagdoll");
        // This bare boss has only BossMovement, so its power is set by hand. Its hit takes 4 (28 -
        // 4 = 24) and clears its Attacked flag.
        BossMovement bossMovement = boss.AddComponent<BossMovement>();
        bossMovement.Attacked = true;
        bossMovement.attackPower = BossAttackPower.PUNCH_VALUE;
        Touch(Part("fist", boss, "Enemy").GetComponent<Collider>());
        Assert.Equal(24f, Health.healthValue);
        Assert.False(bossMovement.Attacked);
    }

    [Fact]
    public void Pickups_ArmOrHealThePlayerAndDisappear()
    {
        Player();
        Engine.Frame();
        // 30 - 20 = 10. The first box gives 25 and the second stops at 30, so a box adds 15 up to
        // the maximum of 30.
        Health.subtractHealth(20);
        GameObject[] boxes = { Part("box1", null, "HealthBox"), Part("box2", null, "HealthBox") };
        foreach (GameObject box in boxes) box.SetActive(true);
        Touch(boxes[0].GetComponent<Collider>());
        Assert.Equal(25f, Health.healthValue);
        Touch(boxes[1].GetComponent<Collider>());
        Assert.Equal(30f, Health.healthValue);
        Assert.False(boxes[0].activeSelf || boxes[1].activeSelf);

        // A bat pickup sets the static BAT_BOOL and CountingWeaponAttack.IncrementAttack, hides
        // the pickup and plays "itemPickup".
        GameObject bat = Part("bat", null, "BaseBallBat");
        bat.SetActive(true);
        Touch(bat.GetComponent<Collider>());
        Assert.True(MoveMentScript.BAT_BOOL && CountingWeaponAttack.IncrementAttack);
        Assert.False(bat.activeSelf);
        Assert.True(Source("itemPickup").isPlaying);
    }

    [Fact]
    public void PlayerDeath_AtZeroHealthFacesTheKillerSlowsTimeAndEndsTheGame()
    {
        // This makes LEVEL2 the loaded level, which the death later stores in
        // LoadingObjImages.SceneToLoad.
        Go(LevelScript.LEVEL2);
        Player();
        HealthBar bar = Build<HealthBar>(b => b.gameObject.AddComponent<Image>());
        EnemyMovement enemy = Enemy(new Vector3(-20, 0, 0));
        Engine.Frame();
        Assert.Equal(1f, bar.healthBar.fillAmount);
        GameObject hand = Part("hand", enemy.gameObject, "Enemy");
        enemy.Attacked = true;
        Touch(hand.GetComponent<Collider>());
        Engine.Frame();
        // The bar shows health over 30: 28 / 30 is about 0.933.
        Assert.Equal(28f / 30, bar.healthBar.fillAmount, 3);
        Assert.False(PlayerDestroyScript.PLAYER_DEAD);

        // A 30-point blow takes the remaining 28, and the bar goes to 0.
        enemy.attackPower = 30;
        enemy.Attacked = true;
        Touch(hand.GetComponent<Collider>());
        Engine.Frame();
        Assert.Equal(0f, bar.healthBar.fillAmount);
        Assert.True(PlayerDestroyScript.PLAYER_DEAD && playerAnim.GetBool("Dead"));
        Assert.False(player.GetComponent<PlayerDestroyScript>().shadowProjector.activeSelf);
        // The killer stands at x = -20, so facing it means forward is about (-1, 0, 0).
        Assert.Equal(-1f, player.transform.forward.x, 2);
        Assert.Equal(0.25f, Time.timeScale);
        Assert.True(Source("playerLost").isPlaying);
        Assert.Equal(LevelScript.LEVEL2, LoadingObjImages.SceneToLoad);
        // gameOver loads between 4.9 and 5.1 s of Engine.Run after the death.
        Engine.Run(4.9f);
        Assert.Equal(LevelScript.LEVEL2, Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("gameOver", Application.loadedLevelName);
    }

    [Fact]
    public void WeaponWear_ASwordLastsFiveHitsAndAPickupRefillsIt()
    {
        Player();
        // Two hard enemies, so swing strikes the second once the first is dead.
        EnemyMovement[] enemies = { Enemy(new Vector3(0, 0, 20), Hard), Enemy(new Vector3(0, 0, 25), Hard) };
        Engine.Frame();
        GameObject blade = player.sword.transform.GetChild(0).gameObject;
        System.Action swing = () =>
        {
            MoveMentScript.Attacking = MoveMentScript.WeaponAttack = true;
            Hit(enemies[0].animationObj.enemy_Dead ? enemies[1] : enemies[0], blade);
            Engine.Frame();
        };
        Touch(Part("swordPickup", null, "Sword").GetComponent<Collider>());
        Engine.Frame();
        // Four swings use four of the sword's hits, and the next pickup refills it.
        for (int i = 0; i < 4; i++) swing();
        Assert.Equal(40 - 4 * PlayerPowerValues.SWORD_HIT_VALUE, enemies[0].GetComponent<HealthScript>().healthValue);
        Touch(Part("swordPickup", null, "Sword").GetComponent<Collider>());
        Engine.Frame();
        // After the refill four swings keep the sword, and the fifth hides it and clears
        // weaponActivated.
        for (int i = 0; i < 4; i++) swing();
        Assert.True(player.sword.activeSelf && player.weaponActivated);
        swing();
        Assert.False(player.sword.activeSelf || player.weaponActivated);
    }

    [Fact]
    public void Spawning_ThePlayerEnteringSpawnsTheSpecialEnemyFirstAndNeverOnePrefabTwiceInARow()
    {
        Player();
        GameObject[] prefabs = { Hidden("Thug"), Hidden("Boxer") };
        Transform[] points = Enumerable.Range(0, 5).Select(i => Placed("spawn", new Vector3(i, 0, 10)).transform).ToArray();
        EnemyInstantionScript spawner = Build<EnemyInstantionScript>(s =>
        {
            s.enemyPrefab = prefabs;
            // With randomEnemyLast = 2, both prefabs are in the draw, and the test expects no
            // prefab twice in a row.
            s.randomEnemyLast = 2;
            s.splEnemyPrefab = new[] { Hidden("Special") };
            // The special enemy is expected first, at the first spawn point.
            s.SplEnemySpot = true;
            s.instantionPos = points;
            s.noOfEnemies = 5;
        });
        // Nothing spawns before the player enters.
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("Special(Clone)"));
        spawner.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // A second entry starts no second wave: five clones in all, as noOfEnemies says.
        spawner.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Run(1f);
        // Clones carry their prefab's name plus "(Clone)", and the asserts take them in the order
        // Engine.Objects lists them.
        GameObject[] spawned = Engine.Objects.Where(o => o.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(5, spawned.Length);
        Assert.Equal("Special(Clone)", spawned[0].name);
        Assert.Equal(new Vector3(0, 0, 10), spawned[0].transform.position);
        for (int i = 1; i < 5; i++)
        {
            // Spawn point i holds the i-th clone, and neighbouring clones differ in name.
            Assert.Equal(points[i].position, spawned[i].transform.position);
            Assert.NotEqual(spawned[i - 1].name, spawned[i].name);
        }
        EnemyInstantionScript single = Build<EnemyInstantionScript>(s =>
        {
            // With one prefab, both enemies still come, though they repeat.
            s.enemyPrefab = new[] { Hidden("Loner") };
            s.randomEnemyLast = 1;
            s.instantionPos = points;
            s.noOfEnemies = 2;
        });
        Engine.Frame();
        single.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Run(0.1f);
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "Loner(Clone)"));
    }

    [Fact]
    public void EnemyAI_TakesAFreeSideWalksToThePlayerAttacksAndGivesTheSideBack()
    {
        Player();
        // Four enemies surround the player and a fifth waits farther out on +x.
        EnemyMovement[] enemies = new[] { new Vector3(5, 0, 0), new Vector3(0, 0, 8), new Vector3(-8, 0, 0), new Vector3(0, 0, -8), new Vector3(12, 0, 0) }
            .Select(at => Enemy(at)).ToArray();
        Engine.Frame();
        // +x takes right, +z left, -x up and -z down. The fifth finds every side taken and gets
        // none, and every static free-side flag reads false.
        Assert.True(enemies[0].right_BOOL && enemies[1].left_BOOL && enemies[2].up_BOOL && enemies[3].down_BOOL);
        Assert.True(enemies[4].targetNotAssigned);
        Assert.False(EnemyPosAllocation.RIGHT_BOOL || EnemyPosAllocation.LEFT_BOOL || EnemyPosAllocation.UP_BOOL || EnemyPosAllocation.DOWN_BOOL);

        // With the animator in "walk", only an enemy that holds a side walks.
        enemies[0].anim.currentState = enemies[4].anim.currentState = "walk";
        Engine.Frame();
        Assert.True(enemies[0].anim.GetBool("Walk"));
        Assert.False(enemies[4].anim.GetBool("Walk"));
        Engine.Run(1f);
        // After a second it is within 1 unit, stopped and facing -x toward the player, while the
        // sideless one has not moved.
        Assert.True(Vector3.Distance(enemies[0].transform.position, player.transform.position) <= 1);
        Assert.Equal(new Vector3(12, 0, 0), enemies[4].transform.position);
        Assert.False(enemies[0].anim.GetBool("Walk"));
        Assert.Equal(-1f, enemies[0].transform.forward.x, 2);

        // A normal enemy waits 3 to 4 s, so 4 s in "readyFight" is enough for it to punch.
        Assert.InRange(enemies[0].attackTimeLimit, 3f, 4f);
        enemies[0].anim.currentState = "readyFight";
        Engine.Run(4f);
        Assert.True(enemies[0].Attacked && enemies[0].anim.GetBool("Puunch"));

        // Sent 40 units away, it gives up its side, and the waiting enemy takes it a frame later.
        enemies[0].transform.position = new Vector3(0, 0, -40);
        Engine.Frame();
        Assert.False(enemies[0].right_BOOL);
        Engine.Frame();
        Assert.True(enemies[4].right_BOOL);
        // Once that enemy is off at x = 60, the first one, back at x = 5, holds the right side
        // again.
        enemies[4].transform.position = new Vector3(60, 0, 0);
        enemies[0].transform.position = new Vector3(5, 0, 0);
        Engine.Run(0.04f);
        Assert.True(enemies[0].right_BOOL && !enemies[0].targetNotAssigned);
    }

    [Fact]
    public void EnemyAI_HealthPowerAndPaceFollowDifficultyAndWeaponAndTheFinalLevelCountsTheDead()
    {
        Go(LevelScript.LEVEL5);
        Player();
        Build<FinalLevelEnemyCount>(f => f.totalNoOfEnemies = 2);
        // Easy with a sword means 20 health, sword power and 4 to 5 s between attacks; hard with a
        // bat means 40 health, bat power and 2 to 3 s.
        EnemyMovement easy = Enemy(new Vector3(0, 0, 20), e => { e.normal = e.punch = false; e.easy = e.swordWeapon = true; });
        EnemyMovement hard = Enemy(new Vector3(0, 0, 30), e => { Hard(e); e.punch = false; e.baseBallWeapon = true; });
        Engine.Frame();
        Assert.Equal(20, easy.GetComponent<HealthScript>().healthValue);
        Assert.Equal(EnemyAttackPower.SWORD_HIT_VALUE, easy.attackPower);
        Assert.InRange(easy.attackTimeLimit, 4f, 5f);
        Assert.Equal(40, hard.GetComponent<HealthScript>().healthValue);
        Assert.Equal(EnemyAttackPower.BAT_HIT_VALUE, hard.attackPower);
        Assert.InRange(hard.attackTimeLimit, 2f, 3f);

        // Told of 2 enemies, FinalLevelEnemyCount reports all killed only after both are
        // destroyed.
        Object.Destroy(easy.gameObject);
        Engine.Run(0.1f);
        Assert.False(FinalLevelEnemyCount.KilledAllEnemies);
        Object.Destroy(hard.gameObject);
        Engine.Run(0.1f);
        Assert.True(FinalLevelEnemyCount.KilledAllEnemies);
    }

    [Fact]
    public void EnemyHits_EachBlowReactsBleedsAndHurtsOnceAndTheDeadAreRemoved()
    {
        Player();
        EnemyMovement enemy = Enemy(new Vector3(0, 0, 20));
        Engine.Frame();
        HealthScript health = enemy.GetComponent<HealthScript>();
        GameObject leg = Part("leg", player.gameObject, "LegCollider"), hand = Part("hand", player.gameObject, "handCollider");
        GameObject backLeg = Part("backLeg", player.gameObject, "backLegCollider"), blade = player.sword.transform.GetChild(0).gameObject;
        // A kick while MoveMentScript.Attacking is off does no damage.
        MoveMentScript.Kick = true;
        Hit(enemy, leg);
        Assert.Equal(30, health.healthValue);

        MoveMentScript.Attacking = true;
        // With Attacking on, two blows of the same kick take KICK_VALUE once, but each one bleeds,
        // which makes two active blood clones.
        Hit(enemy, leg);
        Hit(enemy, leg);
        Assert.Equal(30 - PlayerPowerValues.KICK_VALUE, health.healthValue);
        Assert.True(enemy.anim.GetBool("kickEffect") && enemy.animationObj.GotHit);
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "blood(Clone)" && o.activeSelf));
        MoveMentScript.Punch = true;
        Hit(enemy, hand);
        MoveMentScript.BackKick = true;
        // After a punch and a back kick the health is 16.
        Hit(enemy, backLeg);
        Assert.Equal(16, health.healthValue);
        Assert.True(enemy.anim.GetBool("backKick"));
        MoveMentScript.WeaponAttack = true;
        // After one sword hit, the blade's Attack_Count reads 4.
        Hit(enemy, blade);
        Assert.Equal(16 - PlayerPowerValues.SWORD_HIT_VALUE, health.healthValue);
        Assert.Equal(4, blade.GetComponent<CountingWeaponAttack>().Attack_Count);
        Assert.True(Source("swordHit").isPlaying);

        MoveMentScript.Kick = true;
        Hit(enemy, leg);
        MoveMentScript.Punch = true;
        Hit(enemy, hand);
        Assert.False(enemy.animationObj.enemy_Dead);
        // This leg blow, made without setting a flag again, is the one the test expects to kill.
        Hit(enemy, leg);
        Assert.True(enemy.animationObj.enemy_Dead);
        // Death turns off the CharacterController and the model's collider, stops the Rigidbody's
        // collisions and adds one to EnemiesLeftScript.EnemyDead.
        Assert.False(enemy.GetComponent<CharacterController>().enabled || enemy.animationObj.GetComponent<Collider>().enabled);
        Assert.False(enemy.animationObj.GetComponent<Rigidbody>().detectCollisions);
        Assert.True(EnemiesLeftScript.EnemyDead == 1 && EnemyPosAllocation.RIGHT_BOOL);
        // The enemy is removed between 2.4 and 2.6 s later; enemy == null uses Object's operator,
        // which is true once the object is destroyed.
        Engine.Run(2.4f);
        Assert.False(enemy == null);
        Engine.Run(0.2f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void EnemiesLeft_CountsDownOncePerDeadEnemyAndNeverBelowZero()
    {
        Player();
        // The count starts at 3, though four enemies will die.
        EnemiesLeftScript counter = Build<EnemiesLeftScript>(e => { e.enemyNoText = e.gameObject.AddComponent<GUIText>(); e.enemies = 3; });
        EnemyMovement[] dying = Enumerable.Range(0, 4).Select(i => Enemy(new Vector3(3 * i, 0, 20))).ToArray();
        GameObject leg = Part("leg", player.gameObject, "LegCollider");
        Engine.Frame();
        Assert.Equal("3", counter.enemyNoText.text);
        MoveMentScript.Attacking = true;
        // With health at 0, one leg blow kills.
        dying[0].GetComponent<HealthScript>().healthValue = 0;
        Hit(dying[0], leg);
        Engine.Frame();
        Assert.Equal("2", counter.enemyNoText.text);
        // Three die in the same frame.
        foreach (EnemyMovement e in dying.Skip(1))
        {
            e.GetComponent<HealthScript>().healthValue = 0;
            Hit(e, leg);
        }
        // Three die at once. 2 - 3 would be -1, but the text stops at 0, and EnemyDead is back to
        // 0 after the frame.
        Engine.Frame();
        Assert.Equal("0", counter.enemyNoText.text);
        Assert.Equal(0, EnemiesLeftScript.EnemyDead);
    }

    [Fact]
    public void TargetChoice_UpToFourEnemiesHoldSlotsTheNearestIsTheTargetAndThePlayerFacesIt()
    {
        Player();
        player.gameObject.AddComponent<LookAtEnemy>();
        EnemyPosition slots = Obj("EnemyTrigger", player.gameObject).AddComponent<EnemyPosition>();
        Engine.Frame();
        // Enemies at x = 8, 1.2, 5, 6 and 0.5 enter in that order. The first four get slots 0 to 3
        // and the fifth gets 100, meaning no slot.
        GameObject[] enemies = new[] { 8f, 1.2f, 5f, 6f, 0.5f }.Select(x =>
        {
            GameObject root = Obj("enemy", null, "Enemy");
            root.AddComponent<EnemyIdentifier>();
            root.transform.position = new Vector3(x, 0, 0);
            Part("body", root, "Enemy");
            root.SetActive(true);
            return root;
        }).ToArray();
        foreach (GameObject e in enemies) slots.gameObject.SendMessage("OnTriggerEnter", e.transform.GetChild(0).GetComponent<Collider>());
        Engine.Frame();
        Assert.Equal(new[] { 0, 1, 2, 3, 100 }, enemies.Select(e => e.GetComponent<EnemyIdentifier>().value));
        // The nearest slot holder is at 1.2. The enemy at 0.5 holds no slot and is not chosen.
        Assert.Same(enemies[1].transform, EnemyPosition.enemy);
        Assert.Equal(1f, player.transform.forward.x, 2);

        // Leaving sets 100 again and frees slot 1, which the entering enemy at 0.5 takes.
        slots.gameObject.SendMessage("OnTriggerExit", enemies[1].transform.GetChild(0).GetComponent<Collider>());
        slots.gameObject.SendMessage("OnTriggerEnter", enemies[4].transform.GetChild(0).GetComponent<Collider>());
        Assert.Equal(new[] { 100, 1 }, new[] { enemies[1], enemies[4] }.Select(e => e.GetComponent<EnemyIdentifier>().value));
        // Within two frames after the old target is destroyed, the target is the nearest holder,
        // at 0.5.
        Object.Destroy(enemies[1]);
        Engine.Frame();
        Engine.Frame();
        Assert.Same(enemies[4].transform, EnemyPosition.enemy);
        // Euler(0, 90, 0) faces +x. Moved 5 units off along -z, the target does not turn the
        // player.
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        EnemyPosition.enemy.position = new Vector3(0, 0, -5);
        Engine.Frame();
        Assert.Equal(1f, player.transform.forward.x, 2);
    }

    [Fact]
    public void SlowMotion_AKillOrADeathPlaysItsSoundAndRunsTimeAtAQuarterForOneSecond()
    {
        Sound();
        SlowMotionScript slow = Build<SlowMotionScript>();
        // slowTime sets a quarter time scale and plays "playerWon".
        slow.slowTime();
        Assert.Equal(0.25f, Time.timeScale);
        Assert.True(Source("playerWon").isPlaying);
        // The asserts fit one second of scaled time, which is 4 s of Engine.Run at 0.25. At 3.9 s
        // it is still slow, playerSlowTime called then does not push the end back, and at 4.1 s
        // the scale is 1 again.
        Engine.Run(3.9f);
        slow.playerSlowTime();
        Assert.True(Source("playerLost").isPlaying);
        Assert.Equal(0.25f, Time.timeScale);
        Engine.Run(0.2f);
        Assert.Equal(1f, Time.timeScale);
        // Called alone, playerSlowTime has also ended within 4.1 s.
        slow.playerSlowTime();
        Engine.Run(4.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Boss_WalksInOnceTheLevelIsClearAttacksAndGoesForTheBatThenTheHammer()
    {
        Go(LevelScript.LEVEL5);
        Player();
        // One ordinary enemy still stands between the player and the boss.
        Build<FinalLevelEnemyCount>(f => f.totalNoOfEnemies = 1);
        BossMovement boss = Boss(new Vector3(6, 0, 0));
        HealthScript health = boss.GetComponent<HealthScript>();
        // Even in "Walk", the boss stays put until FinalLevelEnemyCount's count is cut.
        boss.anim.currentState = "Walk";
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(6, 0, 0), boss.transform.position);
        FinalLevelEnemyCount.decreasEnemycount();
        Engine.Run(2f);
        // After 2 s it stands 0.5 to 1 unit from the player, facing -x.
        Assert.InRange(Vector3.Distance(boss.transform.position, player.transform.position), 0.5f, 1f);
        Assert.Equal(-1f, boss.transform.forward.x, 2);
        boss.anim.currentState = "Breath";
        // After 1.1 s in "Breath" it punches at PUNCH_VALUE.
        Engine.Run(1.1f);
        Assert.True(boss.Attacked && boss.anim.GetBool("Puunch"));
        Assert.Equal(BossAttackPower.PUNCH_VALUE, boss.attackPower);

        boss.baseBallBatPickup.transform.position = new Vector3(0, 0, 6);
        boss.hammerWeaponPickup.transform.position = new Vector3(6, 0, 6);
        // 100 - 60 = 40 health shows the bat pickup at (0, 0, 6). The boss takes the bat, is back
        // at 70 health with bat power, and targets the player again.
        health.subtractHealth(60);
        boss.anim.currentState = "Walk";
        Engine.Frame();
        Assert.True(boss.baseBallBatPickup.activeSelf);
        Engine.Run(3f);
        Assert.True(boss.baseBallBat.activeSelf);
        Assert.False(boss.baseBallBatPickup.activeSelf);
        Assert.Equal(70, health.healthValue);
        Assert.Equal(BossAttackPower.BAT_HIT_VALUE, boss.attackPower);
        Assert.Same(player.transform, boss.target);

        // 70 - 30 = 40 sends the boss to the hammer pickup. Taking the hammer hides the bat and
        // brings health back to 70.
        health.subtractHealth(30);
        Engine.Frame();
        Assert.Same(boss.hammerWeaponPickup.transform, boss.target);
        Engine.Run(3f);
        Assert.True(boss.hammerWeapon.activeSelf);
        Assert.False(boss.baseBallBat.activeSelf || boss.hammerWeaponPickup.activeSelf);
        Assert.Equal(70, health.healthValue);
        Assert.Equal(BossAttackPower.HAMMER_HIT_VALUE, boss.attackPower);
    }

    [Fact]
    public void BossHits_BlowsHurtAndTheBarFollowsUntilTheBossDiesAndTheGameEnds()
    {
        Go(LevelScript.LEVEL5);
        Player();
        BossMovement boss = Boss(new Vector3(0, 0, 15));
        // BossHealthBarScript sits on a child of the boss, beside the Image it fills.
        Image bar = Obj("HealthBar", boss.gameObject).AddComponent<Image>();
        bar.gameObject.AddComponent<BossHealthBarScript>();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(1f, bar.fillAmount);
        GameObject model = boss.transform.GetChild(0).gameObject;
        // Each blow makes a fresh collider on the player, named and tagged as given, and sends it
        // to the boss model.
        System.Action<string> blow = tag => model.SendMessage("OnTriggerEnter", Part(tag, player.gameObject, tag).GetComponent<Collider>());
        MoveMentScript.Kick = true;
        blow("LegCollider");
        // A second blow of one kick counts once. Kick, punch and back kick take health from 100 to
        // 86, a bar of 0.86.
        blow("LegCollider");
        MoveMentScript.Punch = true;
        blow("handCollider");
        MoveMentScript.BackKick = true;
        blow("backLegCollider");
        Engine.Frame();
        Assert.Equal(86, boss.GetComponent<HealthScript>().healthValue);
        Assert.Equal(0.86f, bar.fillAmount, 3);
        Assert.True(boss.anim.GetBool("GotHit") && Source("enemyHit").isPlaying);

        // At 3 health one kick kills: the bar goes to 0, the dead flags are set, the counter reads
        // 1, the controller and collider are off and time runs at a quarter.
        boss.GetComponent<HealthScript>().healthValue = 3;
        MoveMentScript.Kick = true;
        blow("LegCollider");
        Engine.Frame();
        Assert.Equal(0f, bar.fillAmount);
        Assert.True(model.GetComponent<BossAnimation>().enemy_Dead && FinalImages.ENEMY_DEAD && EnemiesLeftScript.EnemyDead == 1);
        Assert.False(boss.GetComponent<CharacterController>().enabled || model.GetComponent<Collider>().enabled);
        Assert.Equal(0.25f, Time.timeScale);
        // gameOver loads between 5.4 and 5.6 s.
        Engine.Run(5.4f);
        Assert.Equal(LevelScript.LEVEL5, Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("gameOver", Application.loadedLevelName);
    }
}
