/*
 * Groups one level's sun, materials, ambient and fog colours, fog and wind number pairs, three
 * switches and cloud settings. Serializable lets Unity store and edit it as a field of another
 * object.
 */
using System;
using UnityEngine.Scripting;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class LevelSetting {
	
	public Transform Sun;
	public Material BoatTrailMaterial;
	public Material SkyboxMaterial;
	public Material CloudMaterial;
	public Material OceanMaterial;
	
	public Color AmbientLight;
	public Color FogColor;
	public float FogMin, FogMax;
	
	public float WindDurationMin, WindDurationMax;
	public float WindStrenghtMin, WindStrenghtMax;
	
	public bool RandomRain, Learn, Lights;
	
	public List<CloudsSetting> CloudsSettings;
}
