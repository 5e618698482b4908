// Stand-in for the Sirenix.OdinInspector inspector add-on (not the add-on): the attributes and enums
// the game's files use, with their constructors and named properties. They draw the Unity
// inspector only, so here they do nothing at run time.
using System;

namespace Sirenix.OdinInspector
{
	public enum InfoMessageType
	{
		Warning,
		Error
	}

	public enum ButtonSizes
	{
		Medium
	}

	public enum InlineEditorModes
	{
		LargePreview
	}

	public enum InlineEditorObjectFieldModes
	{
		Boxed
	}

	public class VerticalGroupAttribute : Attribute
	{
		public float PaddingTop;
		public float PaddingBottom;
		public VerticalGroupAttribute(string groupId) { }
	}

	public class BoxGroupAttribute : Attribute
	{
		public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0) { }
	}

	public class FoldoutGroupAttribute : Attribute
	{
		public FoldoutGroupAttribute(string groupName, bool expanded = false) { }
	}

	public class ValidateInputAttribute : Attribute
	{
		public ValidateInputAttribute(string condition, string defaultMessage, InfoMessageType messageType) { }
	}

	public class ShowIfAttribute : Attribute
	{
		public ShowIfAttribute(string condition, bool animate = true) { }
	}

	public class ButtonAttribute : Attribute
	{
		public ButtonAttribute(string name, ButtonSizes buttonSize) { }
	}

	public class GUIColorAttribute : Attribute
	{
		public GUIColorAttribute(float r, float g, float b, float a) { }
	}

	public class DisplayAsStringAttribute : Attribute { }

	public class HideMonoScriptAttribute : Attribute { }

	public class ReadOnlyAttribute : Attribute { }

	public class InfoBoxAttribute : Attribute
	{
		public InfoBoxAttribute(string message, InfoMessageType infoMessageType, string visibleIfMemberName = null) { }
	}

	public class InlineEditorAttribute : Attribute
	{
		public InlineEditorAttribute(InlineEditorModes inlineEditorMode, InlineEditorObjectFieldModes objectFieldMode) { }
	}

	public class LabelWidthAttribute : Attribute
	{
		public LabelWidthAttribute(float width) { }
	}

	public class LabelTextAttribute : Attribute
	{
		public LabelTextAttribute(string text) { }
	}

	public class ListDrawerSettingsAttribute : Attribute
	{
		public bool Expanded;
		public bool ShowIndexLabels;
		public bool DraggableItems;
		public bool ShowPaging;
		public int NumberOfItemsPerPage;
		public string ListElementLabelName;
	}

	public class MultiLinePropertyAttribute : Attribute
	{
		public MultiLinePropertyAttribute(int lines) { }
	}

	public class OnValueChangedAttribute : Attribute
	{
		public OnValueChangedAttribute(string methodName) { }
	}

	public class TableColumnWidthAttribute : Attribute
	{
		public bool Resizable;
		public TableColumnWidthAttribute(int width, bool resizable = true) { }
	}

	public class TableListAttribute : Attribute
	{
		public bool ShowIndexLabels;
		public bool DrawScrollView;
	}
}
