/*
 * Shows one shared modal popup in three layouts: no button, one button, or yes and no. Instance
 * loads the popup prefab from Resources on first use, clones it, finds the controller inside it
 * and creates the hidden input blocker. Every Create method reactivates the popup, fills the
 * labels and rewires all three buttons, so nothing carries over from an earlier popup. A button
 * given no callback is pointed at DismissPopUp, which hides the popup again.
 */
using UnityEngine;
using System;

public class PopupController : MonoBehaviour 
{
		/// <summary>
		/// Set once by Instance and reused afterwards; the controller sits at
		/// PopupCamera/Anchor/PopupController under the cloned prefab root.
		/// </summary>
		public static PopupController _instance;
		
		[HideInInspector]
		public UILabel _titleTextLabel  = null;
		[HideInInspector]
		public UILabel _mainTextLabel   = null;
		[HideInInspector]
		public UILabel _buttonTextSingleLabel = null;
		[HideInInspector]
		public UILabel _buttonTextYesLabel    = null;
		[HideInInspector]
		public UILabel _buttonTextNoLabel     = null;	

		[HideInInspector]
		public UIAnchor        _backGroundAnchor = null;
		[HideInInspector]
		public UIButtonMessage _buttonSingle     = null;
		[HideInInspector]
		public UIButtonMessage _buttonYes        = null;
		[HideInInspector]
		public UIButtonMessage _buttonNo         = null;
		
		/// <summary>
		/// Prefab cloned once in InitializeComponents; SetInputBlocker turns that clone, not this
		/// prefab, on and off.
		/// </summary>
		public GameObject _inputBlocker = null;
		private GameObject _inputBlockerInstance = null;
		
		private UIPanel _mainPanel;
		
		public static PopupController Instance()
		{
			// Only the first call loads and clones the prefab; later calls return the stored
			// controller.
			if (_instance == null)
			{
				//first instatiate the Controller (copy it to scene)
				GameObject popupControllerPrefab = Resources.Load("Popup/PopupController", typeof(GameObject)) as GameObject;
				GameObject instance = Instantiate(popupControllerPrefab) as GameObject;
				
				_instance = instance.transform.Find("PopupCamera/Anchor/PopupController").GetComponent<PopupController>();
				
				_instance.InitializeComponents();
			}
				
			return _instance;
		}
		
		private void InitializeComponents()
		{
			// The clone is made and switched off before any popup appears, so input stays
			// unblocked until SetInputBlocker(true).
			_inputBlockerInstance = Instantiate(_inputBlocker) as GameObject;
			
			ConfigureBlocker();
			
			this.SetInputBlocker(false);
		}
		
		public void DismissPopUp()
		{
			// Hides the controller's own object rather than the cloned root; the next Create call
			// activates it again.
			_instance.gameObject.SetActive(false);
		}
		
		private Camera FindUICamera()
		{
			// Starts from the main camera and takes the last camera whose tag contains UICamera,
			// if any.
			Camera camera = Camera.mainCamera;
			
			foreach (Camera cam in Camera.allCameras) 
			{
				if (cam.tag.Contains("UICamera"))
				{
					camera = cam;
				}
			}
			
			return camera;
		}
		
		private void SetUICameraAndPanel()
		{
		}
		
		private void SetUICam()
		{
		}

		private void ConfigureBlocker()
		{
				
		}
		
		public void SetInputBlocker(bool block)
		{
			_inputBlockerInstance.SetActive(block);
		}
		
		public void CreateNoButtonPopUp(string titleText, string mainText)
		{
			// Shows text only and gives every button an empty target, so the popup offers no way
			// to close itself; a caller must use DismissPopUp.
			_instance.gameObject.SetActive(true);
			
			_buttonYes.gameObject.SetActive(false);
			_buttonNo.gameObject.SetActive(false);
			_buttonSingle.gameObject.SetActive(false);
			
			_titleTextLabel.text               = titleText;
			_mainTextLabel.text                = mainText;
			_buttonTextYesLabel.text           = string.Empty;
			_buttonTextNoLabel.text            = string.Empty;
			_buttonTextSingleLabel.text        = string.Empty;
			
			_buttonYes.target		   = null;
			_buttonYes.functionName	   = string.Empty;
				
			_buttonNo.target		   = null;
			_buttonNo.functionName		   = string.Empty;
			
			_buttonSingle.target       = null;
			_buttonSingle.functionName = string.Empty;	
			
		}
		
		public void CreateSingleButtonPopUp(string titleText, string mainText, string buttonText, GameObject objectToCall = null, string functionToCall = "")
		{
			SetUICam();
			_instance.gameObject.SetActive(true);
			
			_buttonYes.gameObject.SetActive(false);
			_buttonNo.gameObject.SetActive(false);
			_buttonSingle.gameObject.SetActive(true);
			
			_titleTextLabel.text               = titleText;
			_mainTextLabel.text                = mainText;
			_buttonTextYesLabel.text           = string.Empty;
			_buttonTextNoLabel.text            = string.Empty;
			_buttonTextSingleLabel.text        = buttonText;
			
			SetUICameraAndPanel();
			
			// Both objectToCall and functionToCall are needed to wire the button; if either is
			// missing, the button just dismisses. Example: BragFinished passes its object but no
			// function, so its OK button closes the popup.
			if (objectToCall != null && functionToCall != string.Empty)
			{
				_buttonSingle.target       = objectToCall;
				_buttonSingle.functionName = functionToCall;
			}
			else
			{
				_buttonSingle.target       = gameObject;
				_buttonSingle.functionName = "DismissPopUp";
			}
			
			_buttonYes.target		   = null;
			_buttonYes.functionName	   = string.Empty;
				
			_buttonNo.target		   = null;
			_buttonNo.functionName		   = string.Empty;
		}
		
		public void CreateYesNoButtonPopUp(string titleText, string mainText, string yesButtonText, string noButtonText, GameObject objectToCallOnYes = null, string functionToCallOnYes= "",GameObject objectToCallOnNo = null, string functionToCallOnNo= "")
		{
			SetUICam();
			_instance.gameObject.SetActive(true);
			
			_buttonYes.gameObject.SetActive(true);
			_buttonNo.gameObject.SetActive(true);
			_buttonSingle.gameObject.SetActive(false);
		
			_titleTextLabel.text               = titleText;
			_mainTextLabel.text                = mainText;
			_buttonTextYesLabel.text           = yesButtonText;
			_buttonTextNoLabel.text            = noButtonText;
			_buttonTextSingleLabel.text        = string.Empty;
			
			_buttonSingle.target               = null;
			_buttonSingle.functionName         = string.Empty;	
			
			// Yes and No follow the same rule independently, so one can call back while the other
			// falls back to dismissing.
			if (objectToCallOnYes != null && functionToCallOnYes != string.Empty)
			{
				_buttonYes.target		   = objectToCallOnYes;
				_buttonYes.functionName	   = functionToCallOnYes;
			}
			else
			{
				_buttonYes.target		   = gameObject;
				_buttonYes.functionName	   = "DismissPopUp";
			}
			
			
			if (objectToCallOnNo != null && functionToCallOnNo != string.Empty)
			{
				_buttonNo.target		   = objectToCallOnNo;
				_buttonNo.functionName	   = functionToCallOnNo;
			}
			else
			{
				_buttonNo.target		   = gameObject;
				_buttonNo.functionName	   = "DismissPopUp";
			}
			
		}
		
		void OnLevelWasLoaded(int level)
		{
			// Runs the blocker configuration again after each scene load.
			ConfigureBlocker();
		}
	
		// Update is called once per frame
		void Update () 
		{
	
		}
}
