/*
 * Checks that achievement progress adds up per name and that reaching a goal raises the stored
 * achievementRecord once per achievement, while an unknown name changes nothing.
 */
using Xunit;

public class AchievementTests : World
{
    public AchievementTests() : base("Main_Menu") { }

    [Fact]
    public void ProgressAddsUpAndTheGoalIsReachedOnce()
    {
        History.SetValueAsync(null);
        UnityEngine.GameObject holder = new UnityEngine.GameObject("AchievementManager");
        // The holder stays inactive while the name and goal lists are filled, so both are in place
        // before the manager is switched on.
        holder.SetActive(false);
        AchievementManager manager = holder.AddComponent<AchievementManager>();
        manager.achievementNames.AddRange(new[] { "Scholar", "Hero" });
        manager.achievementGoals.AddRange(new[] { 10f, 100f });
        holder.SetActive(true);
        ExampleScript example = BattleScene.Make<ExampleScript>("ExampleScript");

        example.Add5("Scholar");
        example.Add1("Scholar");
        Assert.Equal(6f, manager.achievementStates[0].Progress);
        Assert.False(manager.achievementStates[0].Achieved);
        example.Add5("Scholar");
        Assert.True(manager.achievementStates[0].Achieved);
        // 5 + 1 + 5 = 11 passes the goal of 10, so the record becomes 1.
        WaitFor(() => Equals(1L, Stored("achievementRecord")));
        example.Add10("Scholar");
        example.Add100("Unknown");
        // Neither the extra 10 for a goal already reached nor the unknown name may raise the
        // record, which must still read 1 after the pause.
        System.Threading.Thread.Sleep(200);
        Assert.Equal(1L, Stored("achievementRecord"));
        Assert.Equal(0f, manager.achievementStates[1].Progress);
        example.Add100("Hero");
        WaitFor(() => Stored("achievementRecord").Equals(2L));
    }
}
