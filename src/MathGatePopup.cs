/*
 * Gates an action behind a simple addition question. Each time the popup opens it picks two
 * numbers, and digit buttons build the player's answer as a string. Enter closes the popup and
 * invokes the "callback" parameter when the answer matches, and shows a failure message otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using CalviNor;

public class MathGatePopup : SimplePopup {
	[SerializeField]
	protected TextMeshProUGUI inputField;

	[SerializeField]
	protected Button[] numberButtons;

	[SerializeField]
	protected Text formulaString;

	[SerializeField]
	protected int maxInputLength = 5;

	protected string currentInput = string.Empty;

	protected int answer = -1;

	void Start(){
		// Button index i enters digit i, and copying the index keeps each lambda from capturing
		// the loop variable.
		for(int index = 0; index <= 9 && index < numberButtons.Length; index++){
			int inputNumber = index;
			numberButtons[index].onClick.AddListener(()=>{
				Input(inputNumber);
			});
		}
	}

	protected override void InitPopup ()	{
		base.InitPopup ();
		inputField.text = string.Empty;
		currentInput = string.Empty;
		answer = -1;
		// Random.Range with int bounds excludes the upper bound, so each operand is 1 to 8 and the
		// answer is 2 to 16.
		int firstNumber = UnityEngine.Random.Range(1   ,9);
		int SecondNumber = UnityEngine.Random.Range(1,9);
		answer = firstNumber + SecondNumber;
		formulaString.text = string.Format("{0} + {1} = ?",firstNumber,SecondNumber);
	}

	public void Input(int i){
		// A leading zero is refused. Digits are appended while the length is at most
		// maxInputLength, so with 5 a sixth digit is still accepted.
		if((string.IsNullOrEmpty(currentInput) && i == 0) || currentInput.Length > maxInputLength){
			Debug.Log("Wrong Input");
			return;
		}
		currentInput += i;
		inputField.text = currentInput;
	}

	public void Backspace(){
		if(string.IsNullOrEmpty(currentInput) || currentInput.Length <= 0)
			return;
		currentInput = currentInput.Remove(currentInput.Length-1);
		inputField.text = currentInput;
	}

	public void Enter(){
		int inputValue;
		// An empty or non-numeric input fails TryParse and is treated as a wrong answer.
		if(int.TryParse(currentInput, out inputValue) && inputValue == answer){
			Close();
			(parameters["callback"] as UnityEngine.Events.UnityAction).Invoke();
		}
		else{
			SceneInstance<PopupManager>.Instance.ShowMessagePopup("txt_math_gate_fail_title","txt_math_gate_fail_msg");
		}
	}
}
