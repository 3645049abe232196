/*
 * Stores a name and an integer time, which are set and read through plain accessors.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour{
	string a;
	int time;
	public void setName(string b){
		a = b;
	}
	public string getName(){
		return a;
	}
	public void setTime(int a){
		time = a;
	}
	public int getTime(){
		return time;
	}
}
