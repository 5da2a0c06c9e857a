/*
 * Declares an empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class UiGame : MonoBehaviour
{
    void Start () {
	}
	
	void Update () {
	}
}
