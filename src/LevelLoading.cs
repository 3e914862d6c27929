using UnityEngine;
using System;

public class LevelLoading : MonoBehaviour {

	public CanvasGroup cg;

	/// <summary>
	/// Fades the cover in from transparent over 0.2 s and runs the callback only when it is fully
	/// opaque.
	/// </summary>
	public void ShowLoading(Action callBack){
		// Stops a fade-out still running, so it cannot hide the cover during or after this fade-in.
		LeanTween.cancel (this.gameObject);
		cg.alpha = 0f;
		gameObject.SetActive (true);
		LeanTween.value (this.gameObject, (float val) => {
			cg.alpha = val;
		}, cg.alpha, 1f, 0.2f).setOnComplete(()=>{
			callBack();
		});
	}
		

	public void HideLoading(){
		// Stops a fade-in still running, so it cannot turn the cover opaque again after this
		// fade-out.
		LeanTween.cancel (this.gameObject);
		LeanTween.value (this.gameObject, (float val) => {
			cg.alpha = val;	
		}, cg.alpha, 0f, 0.6f).setOnComplete(()=>{
			gameObject.SetActive(false);	
		});
	}
}
