/*
 * Chooses one exit from an intersection for a bot. The children of this object are the
 * intersection's waypoints, and each child index matches an entry in the bot's waypointStatus
 * array.
 */
using System;
using UnityEngine;
public class IntersectionRoads : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void IntersectionRoadsRandom(string hitWaypoint,BotController bot)
    {
        bot.waypointStatus = new bool[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
            bot.waypointStatus[i] = true;
    		
               // The last character of the entered waypoint's name is its number. For example,
               // "Waypoint_Intersection2" gives "2", so only single-digit numbering works.
               string s_hitWaypoint = hitWaypoint.Substring(hitWaypoint.Length-1,1);
               
           // Random.Range with integer bounds excludes the maximum, giving 1 to childCount. The
           // draw repeats until it differs from the entered waypoint.
           string in_rand = UnityEngine.Random.Range(1,transform.childCount+1).ToString();
           while (s_hitWaypoint == in_rand)
               in_rand = UnityEngine.Random.Range(1,transform.childCount+1).ToString();

           // All children except the entered waypoint and the chosen exit are disabled and
           // coloured black. IntersectionRoadsMakeVisible re-enables every child and colours it
           // red.
           for (int i = 0; i < transform.childCount; i++)
               if (transform.GetChild (i).name != hitWaypoint)
                   if(transform.GetChild (i).name != "Waypoint_Intersection" + in_rand)
                   {
                           bot.waypointStatus[i]=false;
                           transform.GetChild (i).renderer.material.color = Color.black;
                   }
    }
	
	public void IntersectionRoadsMakeVisible(BotController bot)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            bot.waypointStatus[i] = true;
            transform.GetChild(i).renderer.material.color = Color.red;
        }
    }
}
