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
}
