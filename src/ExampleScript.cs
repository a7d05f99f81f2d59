/*
 * Forwards a fixed increment of 1, 5, 10 or 100 to the shared AchievementManager instance, for the
 * achievement named by the caller.
 */
using System;
using UnityEngine;

public class ExampleScript : MonoBehaviour
{
	public void Add1(String Name)
	{
		AchievementManager.instance.AddAchievementProgress(Name, 1);
	}
	public void Add5(String Name)
	{
		AchievementManager.instance.AddAchievementProgress(Name, 5);
	}
	public void Add10(String Name)
	{
		AchievementManager.instance.AddAchievementProgress(Name, 10);
	}
	public void Add100(String Name)
	{
		AchievementManager.instance.AddAchievementProgress(Name, 100);
	}
}
