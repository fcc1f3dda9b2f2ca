/*
 * Drains each ScalingBar every frame unless isPaused, and raises BarIsEmpty with the bar's index
 * when its precentage reads exactly zero. SetPrecentage seeds all the bars at once.
 */
using UnityEngine;
using EduUtils.Visual;

public class BarrManager : MonoBehaviour {

	public AnimalEventManager animalManager;
	public ScalingBar[] scalingBars;
	public float[] decayRate;
	public bool isPaused = false;
	public event BarIsEmptyDelegate BarIsEmpty;

	public delegate void BarIsEmptyDelegate(int index);

	public void SetPrecentage(float[] initialValues){
		for (int i = 0; i < scalingBars.Length; i++) {
			scalingBars[i].precentage = initialValues[i];
		}
	}
	// Update is called once per frame
	void Update () {

		if(isPaused)
			return;
		
		for (int i = 0; i < scalingBars.Length; i++) {
			// The decay is per second, and decayRate needs one entry per bar: a rate of 5 removes
			// 5 points each second at any frame rate.
			scalingBars[i].precentage -= decayRate[i] * Time.deltaTime;
			if(scalingBars[i].precentage == 0){
				MakeActive(i);
			}
		}
		
	}

	public void MakeActive(int index){
		Debug.Log("Asking for " + transform.parent.name + " " + scalingBars[index].name);
		if(BarIsEmpty != null){
			BarIsEmpty(index);
		}

	}
}
