/*
 * Serializable UnityEvent that passes a Color to each listener.
 */
using UnityEngine;
using System;

[Serializable]
public class HSVSliderEvent : UnityEngine.Events.UnityEvent<Color>
{
	public HSVSliderEvent(){}

	void Start()
	{
	}

	void Update()
	{
	}
}
