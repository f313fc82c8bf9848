/*
 * Records named durations on Unity's real-time clock. StartTimer closes the running entry and
 * appends a new one holding its start time. StopTimer converts the last entry to elapsed seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public struct TimerData   // 计时器数据
{
	public string Name;
	public float Time;
}

public class Timer {

	private List<TimerData> Timers;
	// Whether the last entry still holds its start time, so a stopped entry is not stopped again.
	private bool running;

	 public Timer(){
		Timers=new List<TimerData>();	
	}
	
	 public void StartTimer(string name){
		StopTimer();
		TimerData newTimer=new TimerData();
		newTimer.Time=Time.realtimeSinceStartup;
		newTimer.Name=name;
		Timers.Add(newTimer);
		running=true;
	}
	

	public void StopTimer(){
		if(Timers.Count==0||!running){
			return;
		}
		running=false;
		// TimerData is a struct, so the copy is changed and then written back at the end.
		TimerData nowTimer=Timers[Timers.Count-1];
		// Started at 12.0 and stopped at 15.5 stores 3.5.
		nowTimer.Time=Time.realtimeSinceStartup - nowTimer.Time;
		Timers.RemoveAt(Timers.Count-1); 
		Timers.Add(nowTimer); 
	}
	
	/// <summary>
	/// The first match wins; an unknown name gives 0.
	/// </summary>
	public float GetTime(string name){
		for(int i=0;i<Timers.Count;i++){
			if(Timers[i].Name == name){
				return Timers[i].Time;
			}
		}
		return 0.0f;
	}
	
	public List<TimerData> GetTimers(){
		return Timers;
	}
	
	public void Clear(){
		Timers.Clear();
	}
	
	public float GetTotalTime(){
		float sum=0.0f;
		for(int i=0;i<Timers.Count;i++){
			sum+=Timers[i].Time;
		}
		return sum;
	}
	
}
