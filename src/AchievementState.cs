/*
 * Serializable record of one achievement's progress, last progress update and achieved flag; the
 * empty constructor leaves these at zero and false.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AchievementState
{

	[SerializeField]
	public float Progress;
	[SerializeField]
	public int LastProgressUpdate;
	[SerializeField]
	public bool Achieved;
	public AchievementState (float NewProgress, bool NewAchieved)
	{
		Progress = NewProgress;
		Achieved = NewAchieved;
	}
	public AchievementState () {
		
	}
}
