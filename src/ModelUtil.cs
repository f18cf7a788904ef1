/*
 * Switches every object in materialObj between its own material and one shared transparent
 * material, whose color SetColor changes.
 */
using UnityEngine;

public class ModelUtil : MonoBehaviour
{
	public Material[] normalMaterial;
	public Material transparentMaterial;
	public GameObject[] materialObj;
	
	public void SetNormalMaterial()
	{
		for (int i = 0; i != materialObj.Length; i++){
			// normalMaterial is read at the same index, so it needs an entry for each object.
			materialObj[i].renderer.material = normalMaterial[i];
		}
		
	}
	
	public void SetTransparentMaterial()
	{
		for (int i = 0; i != materialObj.Length; i++){
			materialObj[i].renderer.material = transparentMaterial;
		}
		
	}
	
	public void SetColor(Color color)
	{
		transparentMaterial.color = color;
	}
	
	public Color GetColor()
	{
		return Color.white;
	}
}
