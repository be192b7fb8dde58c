/*
 * Plays ProfileAnimations as a flip-book: forward when step is 1, backward when step is -1. Other
 * screens start it by enabling it with step 1, and reaching the last frame rewinds it and enables
 * ShowProfile.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Handles the Profile slide up/down animation.
/// </summary>
public class ProfileAnimation : MonoBehaviour {
	
	
	public List<Texture2D> ProfileAnimations = new List<Texture2D>();
	
	public float count;
	public int whereAreWe;
	
	public int step;
	
	
	
	void Start () 
	{
		count = 0.0f;
		whereAreWe = 0;
		step = 0;
	}
	
	private void OnGUI () 
	{
		
		// deltaTime is added on every OnGUI event, and a frame can hold several events, so frames
		// can advance faster than one per second.
		count += 1.0f * Time.deltaTime;
		if(step == 1)
		{
			if(count > 1.0f)
			{
				count = 0.0f;
				if(whereAreWe <  ProfileAnimations.Count)
				{
					whereAreWe += step;
				}
			}
			
			if(whereAreWe == ProfileAnimations.Count-1)
			{
				whereAreWe = 0;
				gameObject.GetComponent<ShowProfile>().enabled = true;
				this.enabled = false;
			}
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), ProfileAnimations[whereAreWe]);
			
		}
		else if(step == -1)
		{
			if(count > 1.0f)
			{
				count = 0.0f;
				if(whereAreWe > 0)
				{
					whereAreWe += step;
				}
			}
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), ProfileAnimations[whereAreWe]);
		}
		else
		{
			count = 0.0f;
		}
		
	}
	
	void Update()
	{
	}
}
