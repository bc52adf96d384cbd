/*
 * Scratch test harness. It logs the screen corners of a rect, offers IMGUI buttons to build and
 * print a Bingo board, and has a locked method that lowers a value by random steps and queues log
 * lines.
 */
using UnityEngine;
using System.Collections;
using System;
using Bingos;
using System.Collections.Generic;
using Newtonsoft.Json;

public class TestMain : MonoBehaviour {

	private int count = 0;
	[SerializeField]
	RectTransform testObject;

	Bingo b;

	protected Queue<string> logQueue = new Queue<string>();

	private object thisLock = new object();

	private double initValue = 100.0;

	System.Random random = new System.Random();
	// Use this for initialization
	void Start () {
		Vector3[] universeElements = new Vector3[4];
		// GetWorldCorners fills the four entries as bottom-left, top-left, top-right and
		// bottom-right.
		testObject.GetWorldCorners (universeElements);
		foreach (Vector3 universe in universeElements) {
			Debug.Log (RectTransformUtility.WorldToScreenPoint (Camera.main, universe).ToString());
		}
	}


	public void Run () {
		lock (thisLock) {
			// Each call subtracts between 0 and 10 and clamps at zero, so 100 minus 7.3 gives
			// 92.7; the lock guards the value and the queue together.
			initValue -= random.NextDouble() * 10.0;
			if(initValue < 0) {
				initValue = 0;
			}
			logQueue.Enqueue ("Value: " + initValue);
		}
	}

	void Test () {
		Bingo bb = new Bingo (5, 1, 100);
		bb.PrintBoard ();
		string json = bb.ToString ();

		Debug.Log (bb.ToString ());



		Bingo b = JsonConvert.DeserializeObject<Bingo> (json);
		b.PrintBoard ();

	}

	string input = string.Empty;
	void OnGUI () {

		if(GUI.Button(new Rect(0,0,100,50), "Init")){
			b = new Bingo(5, 1, 100);
		}

		if(GUI.Button(new Rect(0,50,100,50), "Print")){
			// Does nothing if Print is pressed before Init creates the board.
			if(b != null){
				b.PrintBoard();
			}
		}

		input = GUI.TextField(new Rect(0, 100, 200, 50), input);

		if(GUI.Button(new Rect(0,200,100,100), "Bingo")){
			int value = -1;
			if(int.TryParse (input, out value)){

			}
		}
	}
}
