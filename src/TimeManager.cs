/*
 * Counts a timer down and an elapsed total up each frame while the timer is started and not
 * paused, and formats either one as minutes and seconds.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour {

	private float currentTime;
	private float currentTimeUp;
	private bool startCounting;
	private bool isPause;

	void Update() {
		if(startCounting && !isPause) {
			// Update never clamps, so currentTime can go below zero; only UpdateTime floors it at
			// 0. StartTimer does not reset currentTimeUp.
			currentTime -= Time.deltaTime;
			currentTimeUp += Time.deltaTime;
		}
	}
	public void UpdateTime(float value) {
		currentTime += value;
		if(currentTime < 0) currentTime = 0;
	}
	public void StartTimer(float maxTime) {
		currentTime = maxTime;
		startCounting = true;
	}
	public void PauseTimer() {
		isPause = true;
	}
	public void ResumeTimer() {
		isPause = false;
	}
	public void StopTimer() {
		startCounting = false;
	}
	public float GetFloatTime() {
		return currentTime;
	}
	public float GetFloatTimeUp() {
		return currentTimeUp;
	}
	public string GetFormatedTime(float timeInSeconds = -1) {
		TimeSpan t;
		// -1 selects the running value. TimeSpan.Minutes drops the hours, so 125.7 s gives "02:05"
		// and 3700 s gives "01:40".
		if(timeInSeconds == -1) { t = TimeSpan.FromSeconds(currentTime); }
		else  { t = TimeSpan.FromSeconds(timeInSeconds); }

		string formattedTimer = string.Format("{0:D2}:{1:D2}",
		                                      t.Minutes,
		                                      t.Seconds);
		return formattedTimer;
	}
	public string GetFormatedTimeUp(float timeInSeconds = -1) {
		TimeSpan t;
		if(timeInSeconds == -1) { t = TimeSpan.FromSeconds(currentTimeUp); }
		else  { t = TimeSpan.FromSeconds(timeInSeconds); }

		string formattedTimer = string.Format("{0:D2}:{1:D2}",
		                                     t.Minutes,
		                                     t.Seconds);

		return formattedTimer;
	}
}
