// The rules the jobs rest on: each level's difficulty, and the time limit of each stage.
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void EveryLevelOfStages1To3SetsItsDifficulty()
    {
        // Stage 1 is scenes 1 to 20, stage 2 adds 20 and stage 3 adds 40, so level 7 is checked in
        // scenes 7, 27 and 47. Stage 3 must have the same maxLevelLoop as stage 1.
        for (int level = 1; level <= 20; level++)
        {
            Scenes.Open(level);
            int maxLevelLoop = ((LevelControllerStage1)Scenes.level).maxLevelLoop;
            Assert.InRange(maxLevelLoop, 1, 3);
            Scenes.Open(level + 40);
            Assert.Equal(maxLevelLoop, ((LevelControllerStage3)Scenes.level).maxLevelLoop);

            Scenes.Open(level + 20);
            LevelControllerStage2 stage2 = (LevelControllerStage2)Scenes.level;
            Assert.InRange(stage2.numberOfMeteors, 1, 3);
            Assert.InRange(stage2.meteorCollisionTime, 3, 10);
            Scenes.buttons["play"].press();
            // Pressing Play spawns numberOfMeteors meteors at once, before any frame runs.
            Assert.Equal(stage2.numberOfMeteors, Object.FindObjectsOfType<Meteor>().Length);
        }
    }

    [Theory]
    [InlineData(1, 9f)]
    [InlineData(21, 12f)]
    [InlineData(41, 15f)]
    public void RunningOutOfTimeFailsTheLevel(int buildIndex, float timeToPlay)
    {
        // The limits are 9, 12 and 15 seconds for the three stages. Play mode is reached first,
        // either through the pattern or through three meteor hits on planet 0.
        Scenes.Open(buildIndex);
        if (buildIndex == 21)
        {
            Scenes.buttons["play"].press();
            Scenes.Frame();
            for (int n = 0; n < 3; n++)
            {
                JobTests.Hit(Object.FindObjectOfType<Meteor>(), GameObject.FindGameObjectsWithTag("Planet")[0]);
            }
        }
        else
        {
            JobTests.PlayPattern(GameObject.FindGameObjectsWithTag("Bulb"));
        }
        // Failure must come after the limit minus 0.2 seconds and by the limit itself.
        JobTests.Wait(timeToPlay - 0.2f);
        Assert.False(JobTests.Shown("levelFailedPanel"));
        JobTests.Wait(0.2f);
        Assert.True(JobTests.Shown("levelFailedPanel"));
    }
}
