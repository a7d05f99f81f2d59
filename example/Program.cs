// The start: does Unity's part for the Battle scene in the console. It builds the scene and runs
// frames; for each question it prints the answers numbered and both sides' hearts, and clicks the
// answer whose number is typed. At the end it prints the result and the stored battleRecord.
using System;
using System.Collections;
using System.Threading;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;

class Program
{
    static object BattleRecord() =>
        ((IDictionary)FirebaseDatabase.DefaultInstance.GetReference("history/cyrovel").GetValueAsync().Result.Value)["battleRecord"];

    static void Main()
    {
        object before = BattleRecord();
        Host.Clear("Battle");
        BattleScene scene = new BattleScene();
        while (!scene.resolution.activeSelf)
        {
            Host.Frame(0.1f);
            if (scene.answerHolder.childCount == 0) continue;
            Host.Frame(0.1f);

            Console.WriteLine();
            Console.WriteLine($"Hearts: you {scene.playerHearts.childCount}, enemy {scene.enemyHearts.childCount}");
            Console.WriteLine(scene.questionText.text);
            for (int i = 0; i < scene.answerHolder.childCount; i++)
                Console.WriteLine($"  {i + 1}. {scene.answerHolder.GetChild(i).GetComponent<AnswerButton>().answerText.text}");
            int choice;
            do
            {
                Console.Write("Your answer: ");
                string line = Console.ReadLine();
                if (line == null) return;
                int.TryParse(line.Trim(), out choice);
            } while (choice < 1 || choice > scene.answerHolder.childCount);
            scene.answerHolder.GetChild(choice - 1).GetComponent<Button>().onClick.Invoke();
        }

        Host.Frame(0.1f);
        Console.WriteLine();
        Console.WriteLine($"{scene.resolutionTitle.text}: {scene.resolutionMessage.text}");
        string stars = "";
        for (int i = 0; i < scene.starHolder.childCount; i++)
            stars += scene.starHolder.GetChild(i).GetComponent<Image>().color.Equals(scene.battleController.canvas.victoryColor) ? " victory" : " loss";
        Console.WriteLine("Stars:" + stars);
        Console.WriteLine("Victory text shown: " + (scene.startTheBattle.battleVictorText.gameObject.activeSelf ? "yes" : "no"));
        if (scene.playerHearts.childCount > 0) SpinWait.SpinUntil(() => !BattleRecord().Equals(before), 2000);
        Console.WriteLine("battleRecord stored: " + BattleRecord());
    }
}
