using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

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
        Placed("destinationObject", new Vector3(0, 10, 0));
        SplObjectScript[] objectives = Enumerable.Range(0, 4).Select(i =>
        {
            GameObject holder = Obj("objective" + i);
            holder.transform.position = new Vector3(i, 0, 5);
            SplObjectScript o = Obj("item", holder).AddComponent<SplObjectScript>();
            o.playerBoolIndex = i;
            o.trailrenderer = Hidden("trail", holder);
            holder.SetActive(true);
            return o;
        }).ToArray();
        Engine.Frame();
        Assert.Equal(0.2f, bar.taskBar.fillAmount, 3);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(0.2f, bar.taskBar.fillAmount, 3);
            objectives[i].gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            Assert.True(objectives[i].trailrenderer.activeSelf);
            Engine.Run(0.1f);
            Assert.True(objectives[i].transform.parent.position.y > 5);
            Engine.Run(0.5f);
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
            for (int i = 1; i < player.noOfObjects; i++) player.objectsToNextLevel[i] = true;
            door.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            Engine.Frame();
            Assert.Equal(level, Application.loadedLevelName);
            player.objectsToNextLevel[0] = true;
            door.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            Assert.False(stick.gameObject.activeSelf);
            Engine.Frame();
            Assert.Equal("levelObjective", Application.loadedLevelName);
            Assert.Equal("Scene_Env_00" + (level[level.Length - 1] - '0' + 1), LoadingObjImages.SceneToLoad);
        }
    }

    [Fact]
    public void SpecialEnemy_DropsTheObjectToTheNextLevelWhereItDiesAndInLevelFourOpensTheWay()
    {
        Go(LevelScript.LEVEL1);
        GameObject key = Placed("key", Vector3.zero);
        key.tag = "ObjectToNextLevel";
        SpecialEnemyScript special = Build<SpecialEnemyScript>();
        special.transform.position = new Vector3(3, 0, 4);
        Engine.Frame();
        Object.Destroy(special.gameObject);
        Engine.Frame();
        Assert.Equal(new Vector3(3, 0, 4), GameObject.Find("key(Clone)").transform.position);

        PlayerDestroyScript.PLAYER_DEAD = true;
        Build<SpecialEnemyScript>();
        Engine.Frame();
        Object.Destroy(GameObject.Find("SpecialEnemyScript"));
        Engine.Frame();
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "key(Clone)"));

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
        SceneTransition transition = Build<SceneTransition>(t => t.totalNoOfEnemies = 2);
        EnemyMovement[] enemies = { Enemy(new Vector3(0, 0, 20)), Enemy(new Vector3(0, 0, 25)) };
        Build<SpecialEnemyScript>();
        Engine.Frame();
        Object.Destroy(enemies[0].gameObject);
        Object.Destroy(enemies[1].gameObject);
        Engine.Run(0.1f);
        Assert.True(transition.KilledAllEnemies);
        Assert.Equal(LevelScript.LEVEL4, Application.loadedLevelName);
        Object.Destroy(GameObject.Find("SpecialEnemyScript"));
        Engine.Run(0.1f);
        Assert.Equal("levelObjective", Application.loadedLevelName);
        Assert.Equal(LevelScript.LEVEL5, LoadingObjImages.SceneToLoad);
    }
}
