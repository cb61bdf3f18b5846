/*
 * Binds a UIButton click to opening or closing one HUD panel, chosen by mode and PanelType when
 * the component starts.
 */
using UnityEngine;

namespace InterfaceV2
{
	[RequireComponent(typeof(UIButton))]
	public class UIButtonListener : MonoBehaviour 
	{
		public enum Mode
		{
			Open, 
			Close
		}
		
		public Mode mode;
		public HUDManagerV2.PanelType PanelType;
		
		void Start()
		{
			UIButton button = gameObject.GetComponent<UIButton>();
			
			// The delegate names the method by a string, so renaming OpenPanel or ClosePanel
			// breaks the binding.
			EventDelegate onClickDelegate = (mode == Mode.Open) ? new EventDelegate(this, "OpenPanel") : new EventDelegate(this, "ClosePanel");
			
			button.onClick.Add(onClickDelegate);
		}
		
		void OpenPanel()
		{
			HUDManagerV2.SINGLETON.OpenPanel(PanelType);
		}
		
		void ClosePanel()
		{
			HUDManagerV2.SINGLETON.ClosePanel(PanelType);
		}
	}
}
