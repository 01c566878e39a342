/*
 * Each frame writes thickness to the skybox material's _AtmosphereThickness property.
 */
using UnityEngine;

public class scenescript : MonoBehaviour 
{


	public float thickness;

	void Start () {


	}


	void Update () {

		RenderSettings.skybox.SetFloat ("_AtmosphereThickness", thickness);

	}
}
