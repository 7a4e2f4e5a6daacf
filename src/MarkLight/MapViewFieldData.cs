using System;

namespace MarkLight
{
	/// <summary>
	/// The data structure that holds info about a single view field mapping. 
	/// This is used by the <see cref="MarkLight.Views.UI.UIView"/> to map values from one or more ViewModel fields to a single View field.
	/// </summary>
	[Serializable]
	public class MapViewFieldData
	{
		public string From;
		public string To;
		public string ValueConverterType;
		public bool ValueConverterTypeSet;

		public string ChangeHandlerName;
		public bool ChangeHandlerNameSet;
		public bool TriggerChangeHandlerImmediately;
	}
}
