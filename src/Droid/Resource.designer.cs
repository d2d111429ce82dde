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
	}
}
