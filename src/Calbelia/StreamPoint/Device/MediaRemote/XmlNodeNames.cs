/*
 * String constants for the element and attribute names of the device configuration XML, grouped
 * into two nested classes. Attribute names keep their leading @, the same form that
 * MediaRemoteDeviceConfiguration passes as literals to GetVariable and SetVariable, so Identifier
 * equals "@id" and Current equals "@current".
 */
using System;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal sealed class XmlNodeNames
	{
		/// <summary>
		/// Public constructor on a class that holds only nested classes of constants, so an
		/// instance exposes no members of its own.
		/// </summary>
		public XmlNodeNames()
		{
		}

		// Element names.
		public sealed class Elements
		{
			/// <summary>
			/// Element values are the exact tag names, and several match the names
			/// MediaRemoteDeviceConfiguration selects, such as RootMenu, BindingLists,
			/// DynamicMenuGroup and ActiveBranch.
			/// </summary>
			public const string MenuItem							= "MenuItem";
			public const string ParentMenu							= "ParentMenu";

			/// <summary>
			/// Attribute and AttributeList here are element tags, distinct from the @-prefixed
			/// names in the Attributes class below.
			/// </summary>
			public const string Attribute							= "Attribute";
			public const string AttributeList						= "AttributeList";

			public const string BindingLists						= "BindingLists";
			public const string Binding								= "Binding";
			public const string BindingList							= "BindingList";
			
			public const string CharacterMaps						= "CharacterMaps";
			public const string CharacterMap						= "CharacterMap";			
			public const string Source								= "Source";
			
			public const string DeviceTimers						= "DeviceTimers";
			
			public const string Dictionaries						= "Dictionaries";
			public const string Dictionary							= "Dictionary";
			/// <summary>
			/// The constant name differs from its value: the tag is Entry.
			/// </summary>
			public const string DictionaryEntry						= "Entry";

            public const string DynamicMenuGroups					= "DynamicMenuGroups";
			public const string DynamicMenuGroup					= "DynamicMenuGroup";
            public const string ActiveBranch						= "ActiveBranch";

			public const string Action								= "Action";

			public const string RenderingForms						= "RenderingForms";
			public const string RenderingForm						= "RenderingForm";		
			
			public const string Stencils							= "Stencils";
            public const string Stencil                             = "Stencil";
			public const string RowCount							= "RowCount";

			public const string RootMenu							= "RootMenu";

			public const string Prompts								= "Prompts";

			public const string Controls					        = "Controls";
			public const string Control					            = "Control";
			public const string Icons					            = "Icons";   
			public const string Icon					            = "Icon";
			public const string Font						        = "Font";
			/// <summary>
			/// The font child tags are the short names Name, SizeInPixels and Style, without a Font
			/// prefix.
			/// </summary>
			public const string FontName					        = "Name";
			public const string FontSizeInPixels					= "SizeInPixels";
            public const string FontStyle                           = "Style";

			public const string LogSettings							= "LogSettings";

			public const string Acceleration				        = "Acceleration";
			public const string GoFastThresholdScrollingTime		= "GoFastThresholdScrollingTime";
			public const string GoFastThresholdScrollingSpeed		= "GoFastThresholdScrollingSpeed";

			public const string WaitingScreen						= "WaitingScreen";
			public const string Delay								= "Delay";
		}

		// Attribute names.
		public sealed class Attributes
		{
			public const string Enabled			    		= "@enabled";
			public const string Current			    		= "@current";
			public const string CharacterMap		    	= "@characterMap";
			public const string HardwareEvent		    	= "@hardwareEvent";
			public const string DataProvider	    		= "@dataProvider";
			public const string Reference			    	= "@ref";
			public const string Identifier			    	= "@id";
			public const string Builder			    		= "@builder";
			public const string BuildDepth			    	= "@buildDepth";
			public const string MenuId			    		= "@menuId";
			public const string DynamicBranch				= "@dynamicBranch";
			public const string ResourceName				= "@resourceName";
            public const string UpdateParentCardinal        = "@updateParentCardinal";
            public const string Selected                    = "@selected";
		}
	}
}
