using System;

namespace MarkLight
{
	/// <summary>
	/// This is a data structure used to hold information about a change handler for a view field, i.e., a 
	/// method that gets invoked whenever a field in the view model gets changed. This structure is held in the 
	/// ViewFieldChangeHandlers dictionary of the <see cref="MarkLight.Views.UI.UIView"/>
	/// </summary>
	[Serializable]
	public class ViewFieldChangeHandler
	{
		/// <summary>
		/// Names the method to run when ViewField changes; TriggerImmediately also runs it at
		/// setup.
		/// </summary>
		public string ViewField;
		public string ChangeHandlerName;
		public bool TriggerImmediately;
	}
}
