/*
 * A MonoBehaviour whose Start and Update hooks both do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class NewBehaviourScript : MonoBehaviour
{
	void Start() {
	}
 
	void Update() {
	} 
}
