#pragma warning disable 1591

namespace Zalvidor.Droid
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		#if !XAMARIN_LIB_PROJECT_DESIGNER
		public static void UpdateIdValues()
		{
			global::ViewPagerIndicator.Resource.Attribute.vpiCirclePageIndicatorStyle = global::Zalvidor.Droid.Resource.Attribute.vpiCirclePageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpiTabPageIndicatorStyle = global::Zalvidor.Droid.Resource.Attribute.vpiTabPageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpiTabTextStyle = global::Zalvidor.Droid.Resource.Attribute.vpiTabTextStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpiTitlePageIndicatorStyle = global::Zalvidor.Droid.Resource.Attribute.vpiTitlePageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpi_centered = global::Zalvidor.Droid.Resource.Attribute.vpi_centered;
			global::ViewPagerIndicator.Resource.Attribute.vpi_clipPadding = global::Zalvidor.Droid.Resource.Attribute.vpi_clipPadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_fillColor = global::Zalvidor.Droid.Resource.Attribute.vpi_fillColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerColor = global::Zalvidor.Droid.Resource.Attribute.vpi_footerColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerIndicatorHeight = global::Zalvidor.Droid.Resource.Attribute.vpi_footerIndicatorHeight;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerIndicatorStyle = global::Zalvidor.Droid.Resource.Attribute.vpi_footerIndicatorStyle;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerIndicatorUnderlinePadding = global::Zalvidor.Droid.Resource.Attribute.vpi_footerIndicatorUnderlinePadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerLineHeight = global::Zalvidor.Droid.Resource.Attribute.vpi_footerLineHeight;
			global::ViewPagerIndicator.Resource.Attribute.vpi_footerPadding = global::Zalvidor.Droid.Resource.Attribute.vpi_footerPadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_orientation = global::Zalvidor.Droid.Resource.Attribute.vpi_orientation;
			global::ViewPagerIndicator.Resource.Attribute.vpi_pageColor = global::Zalvidor.Droid.Resource.Attribute.vpi_pageColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_radius = global::Zalvidor.Droid.Resource.Attribute.vpi_radius;
			global::ViewPagerIndicator.Resource.Attribute.vpi_selectedBold = global::Zalvidor.Droid.Resource.Attribute.vpi_selectedBold;
			global::ViewPagerIndicator.Resource.Attribute.vpi_selectedColor = global::Zalvidor.Droid.Resource.Attribute.vpi_selectedColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_snap = global::Zalvidor.Droid.Resource.Attribute.vpi_snap;
			global::ViewPagerIndicator.Resource.Attribute.vpi_strokeColor = global::Zalvidor.Droid.Resource.Attribute.vpi_strokeColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_strokeWidth = global::Zalvidor.Droid.Resource.Attribute.vpi_strokeWidth;
			global::ViewPagerIndicator.Resource.Attribute.vpi_textColor = global::Zalvidor.Droid.Resource.Attribute.vpi_textColor;
			global::ViewPagerIndicator.Resource.Attribute.vpi_textSize = global::Zalvidor.Droid.Resource.Attribute.vpi_textSize;
			global::ViewPagerIndicator.Resource.Attribute.vpi_titlePadding = global::Zalvidor.Droid.Resource.Attribute.vpi_titlePadding;
			global::ViewPagerIndicator.Resource.Attribute.vpi_topPadding = global::Zalvidor.Droid.Resource.Attribute.vpi_topPadding;
			global::ViewPagerIndicator.Resource.Boolean.default_circle_indicator_centered = global::Zalvidor.Droid.Resource.Boolean.default_circle_indicator_centered;
			global::ViewPagerIndicator.Resource.Boolean.default_circle_indicator_snap = global::Zalvidor.Droid.Resource.Boolean.default_circle_indicator_snap;
			global::ViewPagerIndicator.Resource.Boolean.default_title_indicator_selected_bold = global::Zalvidor.Droid.Resource.Boolean.default_title_indicator_selected_bold;
			global::ViewPagerIndicator.Resource.Color.default_circle_indicator_fill_color = global::Zalvidor.Droid.Resource.Color.default_circle_indicator_fill_color;
			global::ViewPagerIndicator.Resource.Color.default_circle_indicator_page_color = global::Zalvidor.Droid.Resource.Color.default_circle_indicator_page_color;
			global::ViewPagerIndicator.Resource.Color.default_circle_indicator_stroke_color = global::Zalvidor.Droid.Resource.Color.default_circle_indicator_stroke_color;
			global::ViewPagerIndicator.Resource.Color.default_title_indicator_footer_color = global::Zalvidor.Droid.Resource.Color.default_title_indicator_footer_color;
			global::ViewPagerIndicator.Resource.Color.default_title_indicator_selected_color = global::Zalvidor.Droid.Resource.Color.default_title_indicator_selected_color;
			global::ViewPagerIndicator.Resource.Color.default_title_indicator_text_color = global::Zalvidor.Droid.Resource.Color.default_title_indicator_text_color;
			global::ViewPagerIndicator.Resource.Color.vpi__background_holo_dark = global::Zalvidor.Droid.Resource.Color.vpi__background_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__background_holo_light = global::Zalvidor.Droid.Resource.Color.vpi__background_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_dark = global::Zalvidor.Droid.Resource.Color.vpi__bright_foreground_disabled_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_light = global::Zalvidor.Droid.Resource.Color.vpi__bright_foreground_disabled_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_dark = global::Zalvidor.Droid.Resource.Color.vpi__bright_foreground_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_light = global::Zalvidor.Droid.Resource.Color.vpi__bright_foreground_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_dark = global::Zalvidor.Droid.Resource.Color.vpi__bright_foreground_inverse_holo_dark;
			global::ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_light = global::Zalvidor.Droid.Resource.Color.vpi__bright_foreground_inverse_holo_light;
			global::ViewPagerIndicator.Resource.Color.vpi__dark_theme = global::Zalvidor.Droid.Resource.Color.vpi__dark_theme;
			global::ViewPagerIndicator.Resource.Color.vpi__light_theme = global::Zalvidor.Droid.Resource.Color.vpi__light_theme;
			global::ViewPagerIndicator.Resource.Dimension.default_circle_indicator_radius = global::Zalvidor.Droid.Resource.Dimension.default_circle_indicator_radius;
			global::ViewPagerIndicator.Resource.Dimension.default_circle_indicator_stroke_width = global::Zalvidor.Droid.Resource.Dimension.default_circle_indicator_stroke_width;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_clip_padding = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_clip_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_height = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_footer_indicator_height;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_line_height = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_footer_line_height;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_padding = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_footer_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_text_size = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_text_size;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_title_padding = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_title_padding;
			global::ViewPagerIndicator.Resource.Dimension.default_title_indicator_top_padding = global::Zalvidor.Droid.Resource.Dimension.default_title_indicator_top_padding;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_focused = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator_focused;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_selected = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator_selected;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_selected_focused = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator_selected_focused;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_selected_pressed = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator_selected_pressed;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_unselected = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator_unselected;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_unselected_focused = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator_unselected_focused;
			global::ViewPagerIndicator.Resource.Drawable.custom_tab_indicator_unselected_pressed = global::Zalvidor.Droid.Resource.Drawable.custom_tab_indicator_unselected_pressed;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_indicator = global::Zalvidor.Droid.Resource.Drawable.vpi__tab_indicator;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_focused_holo = global::Zalvidor.Droid.Resource.Drawable.vpi__tab_selected_focused_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_holo = global::Zalvidor.Droid.Resource.Drawable.vpi__tab_selected_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_pressed_holo = global::Zalvidor.Droid.Resource.Drawable.vpi__tab_selected_pressed_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_focused_holo = global::Zalvidor.Droid.Resource.Drawable.vpi__tab_unselected_focused_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_holo = global::Zalvidor.Droid.Resource.Drawable.vpi__tab_unselected_holo;
			global::ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_pressed_holo = global::Zalvidor.Droid.Resource.Drawable.vpi__tab_unselected_pressed_holo;
			global::ViewPagerIndicator.Resource.Id.horizontal = global::Zalvidor.Droid.Resource.Id.horizontal;
			global::ViewPagerIndicator.Resource.Id.indicator = global::Zalvidor.Droid.Resource.Id.indicator;
			global::ViewPagerIndicator.Resource.Id.none = global::Zalvidor.Droid.Resource.Id.none;
			global::ViewPagerIndicator.Resource.Id.pager = global::Zalvidor.Droid.Resource.Id.pager;
			global::ViewPagerIndicator.Resource.Id.triangle = global::Zalvidor.Droid.Resource.Id.triangle;
			global::ViewPagerIndicator.Resource.Id.underline = global::Zalvidor.Droid.Resource.Id.underline;
			global::ViewPagerIndicator.Resource.Id.vertical = global::Zalvidor.Droid.Resource.Id.vertical;
			global::ViewPagerIndicator.Resource.Integer.default_circle_indicator_orientation = global::Zalvidor.Droid.Resource.Integer.default_circle_indicator_orientation;
			global::ViewPagerIndicator.Resource.Integer.default_title_indicator_footer_indicator_style = global::Zalvidor.Droid.Resource.Integer.default_title_indicator_footer_indicator_style;
			global::ViewPagerIndicator.Resource.Layout.themed_circles = global::Zalvidor.Droid.Resource.Layout.themed_circles;
			global::ViewPagerIndicator.Resource.Layout.themed_titles = global::Zalvidor.Droid.Resource.Layout.themed_titles;
			global::ViewPagerIndicator.Resource.Layout.vpi__tab = global::Zalvidor.Droid.Resource.Layout.vpi__tab;
			global::ViewPagerIndicator.Resource.Style.CustomCirclePageIndicator = global::Zalvidor.Droid.Resource.Style.CustomCirclePageIndicator;
			global::ViewPagerIndicator.Resource.Style.CustomTabPageIndicator = global::Zalvidor.Droid.Resource.Style.CustomTabPageIndicator;
			global::ViewPagerIndicator.Resource.Style.CustomTabPageIndicator_Text = global::Zalvidor.Droid.Resource.Style.CustomTabPageIndicator_Text;
			global::ViewPagerIndicator.Resource.Style.CustomTitlePageIndicator = global::Zalvidor.Droid.Resource.Style.CustomTitlePageIndicator;
			global::ViewPagerIndicator.Resource.Style.StyledIndicators = global::Zalvidor.Droid.Resource.Style.StyledIndicators;
			global::ViewPagerIndicator.Resource.Style.TextAppearance_TabPageIndicator = global::Zalvidor.Droid.Resource.Style.TextAppearance_TabPageIndicator;
			global::ViewPagerIndicator.Resource.Style.Theme_PageIndicatorDefaults = global::Zalvidor.Droid.Resource.Style.Theme_PageIndicatorDefaults;
			global::ViewPagerIndicator.Resource.Style.Widget = global::Zalvidor.Droid.Resource.Style.Widget;
			global::ViewPagerIndicator.Resource.Style.Widget_CirclePageIndicator = global::Zalvidor.Droid.Resource.Style.Widget_CirclePageIndicator;
			global::ViewPagerIndicator.Resource.Style.Widget_TabPageIndicator = global::Zalvidor.Droid.Resource.Style.Widget_TabPageIndicator;
			global::ViewPagerIndicator.Resource.Style.Widget_TabPageIndicator_Text = global::Zalvidor.Droid.Resource.Style.Widget_TabPageIndicator_Text;
			global::ViewPagerIndicator.Resource.Style.Widget_TitlePageIndicator = global::Zalvidor.Droid.Resource.Style.Widget_TitlePageIndicator;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_centered = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_centered;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_fillColor = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_fillColor;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_orientation = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_orientation;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_pageColor = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_pageColor;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_radius = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_radius;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_snap = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_snap;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_strokeColor = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_strokeColor;
			global::ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_vpi_strokeWidth = global::Zalvidor.Droid.Resource.Styleable.CirclePageIndicator_vpi_strokeWidth;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_clipPadding = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_clipPadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerColor = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_footerColor;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorHeight = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorHeight;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorStyle = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorStyle;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorUnderlinePadding = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_footerIndicatorUnderlinePadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerLineHeight = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_footerLineHeight;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_footerPadding = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_footerPadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_selectedBold = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_selectedBold;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_selectedColor = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_selectedColor;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_textColor = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_textColor;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_textSize = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_textSize;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_titlePadding = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_titlePadding;
			global::ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_vpi_topPadding = global::Zalvidor.Droid.Resource.Styleable.TitlePageIndicator_vpi_topPadding;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator = global::Zalvidor.Droid.Resource.Styleable.ViewPagerIndicator;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle = global::Zalvidor.Droid.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle = global::Zalvidor.Droid.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTabTextStyle = global::Zalvidor.Droid.Resource.Styleable.ViewPagerIndicator_vpiTabTextStyle;
			global::ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle = global::Zalvidor.Droid.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle;
			global::Xamarin.InAppBilling.Resource.String.library_name = global::Zalvidor.Droid.Resource.String.library_name;
		}
		#endif
			
		public class Animation
		{
			// aapt resource value: 0x7f050000
			public const int abc_fade_in = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int abc_fade_out = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int abc_grow_fade_in_from_bottom = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int abc_popup_enter = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int abc_popup_exit = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int abc_shrink_fade_out_from_bottom = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int abc_slide_in_bottom = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int abc_slide_in_top = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int abc_slide_out_bottom = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int abc_slide_out_top = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int abc_tooltip_enter = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int abc_tooltip_exit = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int design_bottom_sheet_slide_in = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int design_bottom_sheet_slide_out = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int design_snackbar_in = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int design_snackbar_out = 2131034127;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public class Animator
		{
			// aapt resource value: 0x7f060000
			public const int design_appbar_state_list_animator = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int design_fab_hide_motion_spec = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int design_fab_show_motion_spec = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int mtrl_btn_state_list_anim = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int mtrl_btn_unelevated_state_list_anim = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int mtrl_chip_state_list_anim = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int mtrl_fab_hide_motion_spec = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int mtrl_fab_show_motion_spec = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int mtrl_fab_transformation_sheet_collapse_spec = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int mtrl_fab_transformation_sheet_expand_spec = 2131099657;
			
			static Animator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator()
			{
			}
		}
		
		public class Array
		{
			// aapt resource value: 0x7f100000
			public const int fonts = 2131755008;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public class Attribute
		{
			// aapt resource value: 0x7f010000
			public const int vpiCirclePageIndicatorStyle = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int vpiTabPageIndicatorStyle = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int vpiTabTextStyle = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int vpiTitlePageIndicatorStyle = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int vpi_centered = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int vpi_clipPadding = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int vpi_fillColor = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int vpi_footerColor = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int vpi_footerIndicatorHeight = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int vpi_footerIndicatorStyle = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int vpi_footerIndicatorUnderlinePadding = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int vpi_footerLineHeight = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int vpi_footerPadding = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int vpi_orientation = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int vpi_pageColor = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int vpi_radius = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int vpi_selectedBold = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int vpi_selectedColor = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int vpi_snap = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int vpi_strokeColor = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int vpi_strokeWidth = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int vpi_textColor = 2130771989;
			
			// aapt resource value: 0x7f010016
			public const int vpi_textSize = 2130771990;
			
			// aapt resource value: 0x7f010017
			public const int vpi_titlePadding = 2130771991;
			
			// aapt resource value: 0x7f010018
			public const int vpi_topPadding = 2130771992;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Boolean
		{
			// aapt resource value: 0x7f080000
			public const int default_circle_indicator_centered = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int default_circle_indicator_snap = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int default_title_indicator_selected_bold = 2131230722;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public class Dimension
		{
			// aapt resource value: 0x7f0c0000
			public const int PageIndicatorSize = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int ProfileEditPicturesPhotoPadding = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int ProfilePictureImageHeight = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int ProfilePictureImageWidth = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int RecyclerViewDividerHeight = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int activity_default_margin = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int activity_double_margin = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int card_divider = 2131492871;
			
			// aapt resource value: 0x7f0c0008
			public const int chat_message_cell_container_top_bottom_spacing = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int checkinImage_borderWidth = 2131492873;
			
			// aapt resource value: 0x7f0c000a
			public const int checkinImage_height = 2131492874;
			
			// aapt resource value: 0x7f0c000b
			public const int checkinImage_width = 2131492875;
			
			// aapt resource value: 0x7f0c000c
			public const int default_circle_indicator_radius = 2131492876;
			
			// aapt resource value: 0x7f0c000d
			public const int default_circle_indicator_stroke_width = 2131492877;
			
			// aapt resource value: 0x7f0c000e
			public const int default_title_indicator_clip_padding = 2131492878;
			
			// aapt resource value: 0x7f0c000f
			public const int default_title_indicator_footer_indicator_height = 2131492879;
			
			// aapt resource value: 0x7f0c0010
			public const int default_title_indicator_footer_indicator_underline_padding = 2131492880;
			
			// aapt resource value: 0x7f0c0011
			public const int default_title_indicator_footer_line_height = 2131492881;
			
			// aapt resource value: 0x7f0c0012
			public const int default_title_indicator_footer_padding = 2131492882;
			
			// aapt resource value: 0x7f0c0013
			public const int default_title_indicator_text_size = 2131492883;
			
			// aapt resource value: 0x7f0c0014
			public const int default_title_indicator_title_padding = 2131492884;
			
			// aapt resource value: 0x7f0c0015
			public const int default_title_indicator_top_padding = 2131492885;
			
			// aapt resource value: 0x7f0c0016
			public const int divider_height = 2131492886;
			
			// aapt resource value: 0x7f0c0017
			public const int edit_pictures_image_corner_radius = 2131492887;
			
			// aapt resource value: 0x7f0c0018
			public const int edit_pictures_image_height = 2131492888;
			
			// aapt resource value: 0x7f0c0019
			public const int edit_pictures_image_width = 2131492889;
			
			// aapt resource value: 0x7f0c001a
			public const int fb_picture_list_cell_image_size = 2131492890;
			
			// aapt resource value: 0x7f0c001b
			public const int height_posts_list_bottom_space_one_profile_ios = 2131492891;
			
			// aapt resource value: 0x7f0c001c
			public const int height_posts_list_bottom_space_posts_ios = 2131492892;
			
			// aapt resource value: 0x7f0c001d
			public const int indicator_radius = 2131492893;
			
			// aapt resource value: 0x7f0c001e
			public const int padding_medium = 2131492894;
			
			// aapt resource value: 0x7f0c001f
			public const int profileImage_cornerSize = 2131492895;
			
			// aapt resource value: 0x7f0c0020
			public const int profileImage_height = 2131492896;
			
			// aapt resource value: 0x7f0c0021
			public const int profileImage_width = 2131492897;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public class Drawable
		{
			// aapt resource value: 0x7f020000
			public const int ListDividerChats = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ListSeparator = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int Missing = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int SampleBarIcon = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int SampleBazaarIcon = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int SampleChurchIcon = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int SampleCityIcon = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int SampleGymIcon = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int SampleNetworkIcon = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int bottom_rounded_white_or_yellow_rectangle = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int bottom_rounded_white_or_yellow_rectangle_with_clicks = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int check_in_thumbnail_zalvidor = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int checkin_message_picture_placeholder = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int custom_tab_indicator = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int custom_tab_indicator_focused = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int custom_tab_indicator_selected = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int custom_tab_indicator_selected_focused = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int custom_tab_indicator_selected_pressed = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int custom_tab_indicator_unselected = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int custom_tab_indicator_unselected_focused = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int custom_tab_indicator_unselected_pressed = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int divider = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int faded_gray_arrow = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int gray_arrow = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int he_right_bubble = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int he_side_bubble = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int ic_notification = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int ic_placeholder = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int ic_settings_selected = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int ic_settings_unselected = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int ic_timeline_off = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int ic_timeline_on = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int ic_zalvidor_notification = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int ico_event_small = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int ico_place_small = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int icon_chat_default_selected = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int icon_chat_default_unselected = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int icon_chat_notification_selected = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int icon_chat_notification_unselected = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int img_checkin_placeholder = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int img_place_default = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int loading = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int logo_branding_small_trans = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int map_marker = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int no_image_placeholder = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int personal_page_swipe_detail_picture_not_visible = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int personal_page_swipe_detail_picture_visible = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int picture_empty_state_repeated = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int placeholder_no_image = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int premiumlimitation = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int profile_edit_inactive = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int settings_item_bg = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int settings_item_shadow = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int settings_item_top_bg = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int star_progress_1 = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int star_progress_2 = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int subscription_carousel_image_flower = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int subscription_carousel_image_gift = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int subscription_carousel_image_scrolls = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int subscription_carousel_image_table = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int tab_profile_selected = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int tab_profile_unselected = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int vpi__tab_indicator = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int vpi__tab_selected_focused_holo = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int vpi__tab_selected_holo = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int vpi__tab_selected_pressed_holo = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int vpi__tab_unselected_focused_holo = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int vpi__tab_unselected_holo = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int vpi__tab_unselected_pressed_holo = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int white_or_yellow_rectangle = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int white_or_yellow_rectangle_with_clicks = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int mood_bored_large = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int mood_bored_small = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int mood_happy_large = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int mood_happy_small = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int mood_hungry_large = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int mood_hungry_small = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int mood_in_love_large = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int mood_in_love_small = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int mood_party_large = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int mood_party_small = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int mood_relaxed_large = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int mood_relaxed_small = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int mood_sporty_large = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int mood_sporty_small = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int mood_tired_large = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int mood_tired_small = 2130837590;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Style
		{
			// aapt resource value: 0x7f0e0000
			public const int AppCompatAlertDialogStyle = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int AppTheme = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int AppTheme_Mood = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int CustomCirclePageIndicator = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int CustomTabPageIndicator = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public const int CustomTabPageIndicator_Text = 2131623941;
			
			// aapt resource value: 0x7f0e0006
			public const int CustomTitlePageIndicator = 2131623942;
			
			// aapt resource value: 0x7f0e0007
			public const int Dialog_AlertDialog = 2131623943;
			
			// aapt resource value: 0x7f0e0008
			public const int FullScreenDialogTheme = 2131623944;
			
			// aapt resource value: 0x7f0e0009
			public const int FullScreenNoActionBarDialog = 2131623945;
			
			// aapt resource value: 0x7f0e000a
			public const int StyledIndicators = 2131623946;
			
			// aapt resource value: 0x7f0e000b
			public const int TextAppearance_TabPageIndicator = 2131623947;
			
			// aapt resource value: 0x7f0e000c
			public const int ThemeOverlay_AppCompat_Dialog_Alert = 2131623948;
			
			// aapt resource value: 0x7f0e000d
			public const int Theme_PageIndicatorDefaults = 2131623949;
			
			// aapt resource value: 0x7f0e000e
			public const int Widget = 2131623950;
			
			// aapt resource value: 0x7f0e000f
			public const int Widget_CirclePageIndicator = 2131623951;
			
			// aapt resource value: 0x7f0e0010
			public const int Widget_TabPageIndicator = 2131623952;
			
			// aapt resource value: 0x7f0e0011
			public const int Widget_TabPageIndicator_Text = 2131623953;
			
			// aapt resource value: 0x7f0e0012
			public const int Widget_TitlePageIndicator = 2131623954;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			// aapt resource value: { 0x7F010004,0x7F010006,0x7F01000D,0x7F01000E,0x7F01000F,0x7F010012,0x7F010013,0x7F010014 }
			public static int[] CirclePageIndicator = new int[] {
					2130771972,
					2130771974,
					2130771981,
					2130771982,
					2130771983,
					2130771986,
					2130771987,
					2130771988};
			
			// aapt resource value: 0
			public const int CirclePageIndicator_vpi_centered = 0;
			
			// aapt resource value: 1
			public const int CirclePageIndicator_vpi_fillColor = 1;
			
			// aapt resource value: 2
			public const int CirclePageIndicator_vpi_orientation = 2;
			
			// aapt resource value: 3
			public const int CirclePageIndicator_vpi_pageColor = 3;
			
			// aapt resource value: 4
			public const int CirclePageIndicator_vpi_radius = 4;
			
			// aapt resource value: 5
			public const int CirclePageIndicator_vpi_snap = 5;
			
			// aapt resource value: 6
			public const int CirclePageIndicator_vpi_strokeColor = 6;
			
			// aapt resource value: 7
			public const int CirclePageIndicator_vpi_strokeWidth = 7;
			
			// aapt resource value: { 0x7F010005,0x7F010007,0x7F010008,0x7F010009,0x7F01000A,0x7F01000B,0x7F01000C,0x7F010010,0x7F010011,0x7F010015,0x7F010016,0x7F010017,0x7F010018 }
			public static int[] TitlePageIndicator = new int[] {
					2130771973,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771984,
					2130771985,
					2130771989,
					2130771990,
					2130771991,
					2130771992};
			
			// aapt resource value: 0
			public const int TitlePageIndicator_vpi_clipPadding = 0;
			
			// aapt resource value: 1
			public const int TitlePageIndicator_vpi_footerColor = 1;
			
			// aapt resource value: 2
			public const int TitlePageIndicator_vpi_footerIndicatorHeight = 2;
			
			// aapt resource value: 3
			public const int TitlePageIndicator_vpi_footerIndicatorStyle = 3;
			
			// aapt resource value: 4
			public const int TitlePageIndicator_vpi_footerIndicatorUnderlinePadding = 4;
			
			// aapt resource value: 5
			public const int TitlePageIndicator_vpi_footerLineHeight = 5;
			
			// aapt resource value: 6
			public const int TitlePageIndicator_vpi_footerPadding = 6;
			
			// aapt resource value: 7
			public const int TitlePageIndicator_vpi_selectedBold = 7;
			
			// aapt resource value: 8
			public const int TitlePageIndicator_vpi_selectedColor = 8;
			
			// aapt resource value: 9
			public const int TitlePageIndicator_vpi_textColor = 9;
			
			// aapt resource value: 10
			public const int TitlePageIndicator_vpi_textSize = 10;
			
			// aapt resource value: 11
			public const int TitlePageIndicator_vpi_titlePadding = 11;
			
			// aapt resource value: 12
			public const int TitlePageIndicator_vpi_topPadding = 12;
			
			// aapt resource value: { 0x7F010000,0x7F010001,0x7F010002,0x7F010003 }
			public static int[] ViewPagerIndicator = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971};
			
			// aapt resource value: 0
			public const int ViewPagerIndicator_vpiCirclePageIndicatorStyle = 0;
			
			// aapt resource value: 1
			public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 1;
			
			// aapt resource value: 2
			public const int ViewPagerIndicator_vpiTabTextStyle = 2;
			
			// aapt resource value: 3
			public const int ViewPagerIndicator_vpiTitlePageIndicatorStyle = 3;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
