/*
 * Drives the game's level, camera, pickup and movement scripts through xUnit facts that build
 * scene objects with FightScene helpers, advance simulated time with Engine.Frame and Engine.Run,
 * and then check positions, flags, loaded level names and log output. Triggers and collisions are
 * delivered with SendMessage, so each fact decides exactly when a contact happens. Several facts
 * set or read static flags such as PlayerDestroyScript.PLAYER_DEAD, PausingGame.GAME_PAUSED,
 * FreezeRotation.setCharRight and SceneTransition.MoveTOFinalLevel, so the order of steps inside a
 * fact matters.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player, stick and buttons used below are members inherited from FightScene.
/// </summary>
public class LevelTests : FightScene
{
    [Fact]
    public void Objectives_FlyToTheDestinationAndTheLastOneFillsTheTaskBar()
    {
        Go(LevelScript.LEVEL2);
        Player();
        TaskBarScript bar = Build<TaskBarScript>(t =>
        {
            t.gameObject.AddComponent<Image>();
            t.objectiveCompleted = Obj("tick", t.gameObject).AddComponent<Image>();
            t.objectiveCompletionSprite = new Sprite();
        });
        // The destination sits at height 10, so a collected objective rising toward it passes y =
        // 5 within the first tenth of a second.
        Placed("destinationObject", new Vector3(0, 10, 0));
        // Objective i sits at (i, 0, 5) and its playerBoolIndex is i, so collecting it should set
        // player.objectsToNextLevel[i].
        SplObjectScript[] objectives = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject holder = Obj("objective" + i);
            holder.transform.position = new Vector3(i, 0, 5);
            SplObjectScript o = Obj("item", holder).AddComponent<SplObjectScript>();
            o.playerBoolIndex = i;
            // The trail starts hidden, so the check after the trigger shows that the contact
            // itself switched it on.
            o.trailrenderer = Hidden("trail", holder);
            holder.SetActive(true);
            return o;
        }).ToArray();
        Engine.Frame();
        // The bar already reads 0.2 with nothing collected. The loop checks that it stays there
        // before each of the four collections, and only after the fourth does it read 0.4 with the
        // tick showing the completion sprite.
        Assert.Equal(0.2f, bar.taskBar.fillAmount, 3);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(0.2f, bar.taskBar.fillAmount, 3);
            objectives[i].gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            Assert.True(objectives[i].trailrenderer.activeSelf);
            Engine.Run(0.1f);
            Assert.True(objectives[i].transform.parent.position.y > 5);
            Engine.Run(0.5f);
            // After 0.6 s in all, the objective is destroyed, which Unity's overloaded equality
            // reports as == null, and the player's flag at its index is set.
            Assert.True(player.objectsToNextLevel[i] && objectives[i] == null);
        }
        Assert.Equal(0.4f, bar.taskBar.fillAmount, 3);
        Assert.Same(bar.objectiveCompletionSprite, bar.objectiveCompleted.sprite);
    }

    [Fact]
    public void Door_TakesThePlayerWithEveryObjectiveToTheNextLevel()
    {
        foreach (string level in new[] { LevelScript.LEVEL1, LevelScript.LEVEL2, LevelScript.LEVEL3 })
        {
            Go(level);
            Player();
            DoorCollidingScript door = Build<DoorCollidingScript>();
            Engine.Frame();
            // Every flag except index 0 is set, so the first door contact must leave the current
            // level loaded.
            for (int i = 1; i < player.noOfObjects; i++) player.objectsToNextLevel[i] = true;
            door.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            Engine.Frame();
            Assert.Equal(level, Application.loadedLevelName);
            // Setting the last missing flag makes the next contact hide the joystick at once and,
            // one frame later, switch to the "levelObjective" scene.
            player.objectsToNextLevel[0] = true;
            door.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            Assert.False(stick.gameObject.activeSelf);
            Engine.Frame();
            Assert.Equal("levelObjective", Application.loadedLevelName);
            // The char minus '0' gives the level's last digit as an int. A level name ending in
            // '2' gives 2 + 1, so "Scene_Env_003" is the expected next scene.
            Assert.Equal("Scene_Env_00" + (level[level.Length - 1] - '0' + 1), LoadingObjImages.SceneToLoad);
        }
    }

    [Fact]
    public void SpecialEnemy_DropsTheObjectToTheNextLevelWhereItDiesAndInLevelFourOpensTheWay()
    {
        Go(LevelScript.LEVEL1);
        // The key tagged ObjectToNextLevel is what the enemy drops. Its copy, named "key(Clone)"
        // by Instantiate, must appear where the enemy died, at (3, 0, 4).
        GameObject key = Placed("key", Vector3.zero);
        key.tag = "ObjectToNextLevel";
        SpecialEnemyScript special = Build<SpecialEnemyScript>();
        special.transform.position = new Vector3(3, 0, 4);
        Engine.Frame();
        Object.Destroy(special.gameObject);
        Engine.Frame();
        Assert.Equal(new Vector3(3, 0, 4), GameObject.Find("key(Clone)").transform.position);

        // With the player marked dead, a second enemy death must not add another key, so the clone
        // count stays at 1.
        PlayerDestroyScript.PLAYER_DEAD = true;
        Build<SpecialEnemyScript>();
        Engine.Frame();
        Object.Destroy(GameObject.Find("SpecialEnemyScript"));
        Engine.Frame();
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "key(Clone)"));

        // In level four the same death sets MoveTOFinalLevel instead of checking for a dropped
        // key.
        Go(LevelScript.LEVEL4);
        Build<SpecialEnemyScript>();
        Engine.Frame();
        Object.Destroy(GameObject.Find("SpecialEnemyScript"));
        Engine.Frame();
        Assert.True(SceneTransition.MoveTOFinalLevel);
    }

    [Fact]
    public void LevelFour_LoadsTheFinalLevelOnceTheSpecialEnemyAndAllEnemiesAreDead()
    {
        Go(LevelScript.LEVEL4);
        Player();
        // Two enemies are expected. The special enemy and the first enemy dying sets the flag but
        // not KilledAllEnemies, and only the second enemy's death loads "levelObjective" with
        // LEVEL5 queued.
        SceneTransition transition = Build<SceneTransition>(t => t.totalNoOfEnemies = 2);
        EnemyMovement[] enemies = { Enemy(new Vector3(0, 0, 20)), Enemy(new Vector3(0, 0, 25)) };
        Build<SpecialEnemyScript>();
        Engine.Frame();
        Object.Destroy(GameObject.Find("SpecialEnemyScript"));
        Object.Destroy(enemies[0].gameObject);
        Engine.Run(0.1f);
        Assert.True(SceneTransition.MoveTOFinalLevel);
        Assert.False(transition.KilledAllEnemies);
        Assert.Equal(LevelScript.LEVEL4, Application.loadedLevelName);
        Object.Destroy(enemies[1].gameObject);
        Engine.Run(0.1f);
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL5, LoadingObjImages.SceneToLoad);
    }

    [Fact]
    public void Camera_TheSkipStartsTheFollowThatRisesOverABlockedViewAndTurnsToThePlayer()
    {
        Player();
        GameObject canvas = Placed("SkipButtonCanvas", Vector3.zero);
        GameObject cam = Obj("Camera");
        cam.transform.position = new Vector3(0, 10, 0);
        cam.AddComponent<Animator>();
        cam.AddComponent<Camera>();
        cam.AddComponent<AspectRatio>();
        CameraFollowScript follow = cam.AddComponent<CameraFollowScript>();
        // The follow script starts disabled, so the camera must hold (0, 10, 0) and the stick stay
        // off until the skip button is pressed.
        follow.enabled = false;
        follow.joystick = stick.gameObject;
        follow.buttons = buttons.gameObject;
        follow.destinationImageObject = Placed("destination", Vector3.zero);
        cam.SetActive(true);
        InGameSkip skip = Build<InGameSkip>(s => s.canvas = canvas);
        // 5/3 is about 1.6667, checked to four decimals.
        Assert.Equal(5f / 3, cam.GetComponent<Camera>().aspect, 4);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 10, 0), cam.transform.position);
        Assert.False(stick.enabled);

        // Pressing skip hides the canvas immediately. The follow behaviour only shows after the
        // next frame, and only the direction of the camera's move toward (-1, 2, 4) is checked,
        // not its length.
        skip.buttonPressed();
        Assert.False(canvas.activeSelf);
        Engine.Frame();
        Assert.True(stick.enabled);
        Vector3 moved = cam.transform.position - new Vector3(0, 10, 0);
        Assert.Equal((new Vector3(-1, 2, 4) - new Vector3(0, 10, 0)).normalized, moved.normalized);
        // facing is the cosine between the camera's forward and the direction to the origin. A
        // larger value later means the camera has turned further toward it.
        float facing = Vector3.Dot(cam.transform.forward, -cam.transform.position.normalized);

        // (-0.5, 1, 2) is the midpoint between (-1, 2, 4) and the origin, so this box blocks the
        // straight view from the follow point.
        Placed("wall", new Vector3(-0.5f, 1, 2)).AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        Vector3 before = cam.transform.position;
        // The length of (-1, 2, 4) is √21 because 1 + 4 + 16 = 21, so (0, √21, 0) lies directly
        // overhead at the same distance. A quarter of the way there is about (-0.75, 2.65, 3), and
        // the camera must move toward that point.
        Vector3 risen = Vector3.Lerp(new Vector3(-1, 2, 4), new Vector3(0, (float)System.Math.Sqrt(21), 0), 0.25f);
        Engine.Frame();
        Assert.Equal((risen - before).normalized, (cam.transform.position - before).normalized);
        Assert.True(Vector3.Dot(cam.transform.forward, -cam.transform.position.normalized) > facing);
    }

    [Fact]
    public void Pickups_ComeBackTenSecondsAfterTheyAreHidden()
    {
        GameObject pickup = Placed("bat", Vector3.zero), particle = Placed("sparkle", Vector3.zero);
        Build<ActivateObjectsAgain>(a => { a.objectToActivate = pickup; a.particleObject = particle; });
        Engine.Frame();
        pickup.SetActive(false);
        particle.SetActive(false);
        // At 9.9 s the pickup is still hidden. By 10.1 s both it and its particle are active
        // again.
        Engine.Run(9.9f);
        Assert.False(pickup.activeSelf);
        Engine.Run(0.2f);
        Assert.True(pickup.activeSelf && particle.activeSelf);
    }

    [Fact]
    public void DeactivateObject_TurnsItselfOffWhenItsReferenceIsOff()
    {
        GameObject reference = Placed("ref", Vector3.zero);
        DeactivateObject follower = Build<DeactivateObject>(d => d.refObject = reference);
        Engine.Frame();
        Assert.True(follower.gameObject.activeSelf);
        reference.SetActive(false);
        Engine.Frame();
        Assert.False(follower.gameObject.activeSelf);
    }

    [Fact]
    public void KeepingToTheGround_RisesOffNearGroundAndSinksWhereThereIsNone()
    {
        // Only the ground carries the "Environment" tag. The crate under the third body does not,
        // so that body is expected to sink below -0.1 as if nothing were under it.
        Placed("ground", new Vector3(0, -0.5f, 0)).AddComponent<Collider>().tag = "Environment";
        Placed("crate", new Vector3(5, -0.5f, 0)).AddComponent<Collider>();
        Transform[] bodies = new[] { new Vector3(0, 0.1f, 0), new Vector3(0, 0.5f, 0), new Vector3(5, 0.1f, 0) }.Select(at =>
        {
            GameObject body = Obj("body");
            body.transform.position = at;
            Obj("feet", body).AddComponent<AdjustingYPosition>();
            body.SetActive(true);
            return body.transform;
        }).ToArray();
        Engine.Run(2f);
        // Bodies starting at 0.1 and 0.5 above the tagged ground both settle between 0.15 and 0.2
        // within two seconds.
        Assert.InRange(bodies[0].position.y, 0.15f, 0.2f);
        Assert.InRange(bodies[1].position.y, 0.15f, 0.2f);
        Assert.True(bodies[2].position.y < -0.1f);
    }

    [Fact]
    public void RigidbodyCalm_ARequestFreezesTheBodyBrieflyAndLimitingVelocityKeepsItStill()
    {
        Rigidbody body = Build<Rigidbody>(null, "body");
        body.gameObject.AddComponent<FreezeRotation>();
        Engine.Frame();
        body.velocity = body.angularVelocity = new Vector3(1, 2, 3);
        // The static request is consumed within one frame: the body turns kinematic and the flag
        // is cleared. After 0.26 s the body is dynamic again with no motion left.
        FreezeRotation.setCharRight = true;
        Engine.Frame();
        Assert.True(body.isKinematic);
        Assert.False(FreezeRotation.setCharRight);
        Engine.Run(0.26f);
        Assert.False(body.isKinematic);
        Assert.Equal(Vector3.zero, body.velocity + body.angularVelocity);

        body.gameObject.AddComponent<LimitingVelocity>();
        body.velocity = body.angularVelocity = new Vector3(1, 2, 3);
        Engine.Frame();
        Assert.Equal(Vector3.zero, body.velocity + body.angularVelocity);
    }

    [Fact]
    public void Spinning_TurnsTenDegreesAFrameOrOneAndAHalfForTheDestinationButNotWhilePaused()
    {
        WeaponRotation weapon = Build<WeaponRotation>(), destination = Build<WeaponRotation>(null, "Destination");
        Engine.Run(0.1f);
        // 50° after 0.1 s at 10° per frame means five frames, and the destination's 1.5° per frame
        // gives 7.5°.
        Assert.Equal(50f, weapon.transform.eulerAngles.y, 2);
        Assert.Equal(7.5f, destination.transform.eulerAngles.y, 2);
        // With the game paused, another 0.1 s must leave the angle at 50°.
        PausingGame.GAME_PAUSED = true;
        Engine.Run(0.1f);
        Assert.Equal(50f, weapon.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void ArrowKeys_MoveTheObjectFiveUnitsASecondEach()
    {
        MovingScript mover = Build<MovingScript>();
        MovingScript turned = Build<MovingScript>();
        turned.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Hold(KeyCode.UpArrow);
        Engine.Hold(KeyCode.RightArrow);
        Engine.Run(1f);
        Engine.Release(KeyCode.UpArrow);
        Engine.Run(1f);
        Engine.Release(KeyCode.RightArrow);
        Engine.Hold(KeyCode.DownArrow);
        Engine.Hold(KeyCode.LeftArrow);
        Engine.Run(0.4f);
        // For the unrotated mover, Up and Right for 1 s gives (5, 0, 5), then Right alone for 1 s
        // gives (10, 0, 5), then Down and Left for 0.4 s takes 2 off each axis, giving (8, 0, 3).
        Assert.Equal(new Vector3(8, 0, 3), mover.transform.position);
        // Yawed 90°, local forward is world +x and local right is world -z. The same key sequence
        // gives (5, 0, -5), then (5, 0, -10), then (3, 0, -8), compared with a tolerance for
        // rotation rounding.
        Assert.True(Vector3.Distance(new Vector3(3, 0, -8), turned.transform.position) < 1e-4f);
    }

    [Fact]
    public void SlidingButtons_SlideDownToMinusSixAndBackUp()
    {
        MovingButtonsDown slider = Build<MovingButtonsDown>();
        slider.transform.position = new Vector3(2, 1, 0);
        Engine.Frame();
        slider.gameObject.SendMessage("moveDown");
        Engine.Run(3f);
        // From y = 1, moveDown reaches -6 within three seconds, and moveUp returns the object to
        // its starting height of 1.
        Assert.Equal(-6f, slider.transform.position.y, 1);
        slider.gameObject.SendMessage("moveUp");
        Engine.Run(3f);
        Assert.Equal(1f, slider.transform.position.y, 1);
    }

    [Fact]
    public void Particles_ACopyGoesAfterTheBurstAndEveryOneFacesTheCamera()
    {
        Build<Camera>(null, "Main Camera", "MainCamera").transform.position = new Vector3(0, 0, -10);
        ParticlesScript kept = Build<ParticlesScript>(null, "particleEffect");
        GameObject copy = (GameObject)Object.Instantiate(Hidden("blood"), new Vector3(0, 0, 0), Quaternion.identity);
        copy.AddComponent<ParticlesScript>();
        Engine.Run(1.1f);
        // With the camera at z = -10, a forward z of -1 means the effect faces back toward the
        // camera.
        Assert.Equal(-1f, kept.transform.forward.z, 3);
        Assert.False(copy == null);
        // The instantiated copy still exists at 1.1 s and is gone by 1.3 s, while the object named
        // particleEffect remains.
        Engine.Run(0.2f);
        Assert.True(copy == null);
        Assert.False(kept == null);
    }

    [Fact]
    public void PickupEffect_KeyAFliesTheObjectToTheTargetAndShrinksIt()
    {
        Transform target = Placed("target", new Vector3(4, 3, 2)).transform;
        PickupEffect effect = Build<PickupEffect>(p => p.targetPos = target);
        // Without key A the effect stays at the origin. Holding A for one second brings it to the
        // target at (4, 3, 2), scaled to 0.1.
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, effect.transform.position);
        Engine.Hold(KeyCode.A);
        Engine.Run(1f);
        Assert.Equal(target.position, effect.transform.position);
        Assert.Equal(new Vector3(0.1f, 0.1f, 0.1f), effect.transform.localScale);
    }

    [Fact]
    public void CollisionLog_NamesTheBodyPartThatTouched()
    {
        EnemyCollisionScrip body = Build<EnemyCollisionScrip>();
        foreach (string tag in new[] { "LegCollider", "handCollider", "backLegCollider", "Untagged" })
            body.gameObject.SendMessage("OnCollisionEnter", new Collision(Obj("part", null, tag)));
        // The untagged part logs nothing, and the three messages must match in order and with this
        // exact capitalisation.
        Assert.Equal(new[] { "Collided with leg", "Collided with Hand", "Collided with back leg" }, Engine.Log.ToArray());
    }
}
