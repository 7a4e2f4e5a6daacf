using System;

namespace MarkLight
{
	/// <summary>
	/// The data structure used to hold info about which type to use as a value converter from ViewModel fields to View fields. 
	/// This structure is held in the ConvertersByType dictionary in the <see cref="MarkLight.Views.UI.UIView"/>
	/// </summary>
	[Serializable]
	public class ViewFieldConverterData
	{
		/// <summary>
		/// Maps one view field to the name of the value converter type used for it.
		/// </summary>
		public string ViewField;
		public string ValueConverterType;
	}
}
