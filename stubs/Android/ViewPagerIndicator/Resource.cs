// Stand-in for the ViewPagerIndicator library's Resource class: the resource ids the app's Resource designer
// class hands to the library in UpdateIdValues, one settable field for each.

namespace ViewPagerIndicator
{
	/// <summary>
	/// Every int field here starts at 0 until the app's designer class assigns it. The library's
	/// own generated Resource class gives each field its id as an initial value, so it holds real
	/// ids even before UpdateIdValues runs.
	/// </summary>
	public class Resource
	{
		public class Attribute
		{
			public static int vpiCirclePageIndicatorStyle;
			public static int vpiTabPageIndicatorStyle;
			public static int vpiTabTextStyle;
			public static int vpiTitlePageIndicatorStyle;
			public static int vpi_centered;
			public static int vpi_clipPadding;
			public static int vpi_fillColor;
			public static int vpi_footerColor;
			public static int vpi_footerIndicatorHeight;
			public static int vpi_footerIndicatorStyle;
			public static int vpi_footerIndicatorUnderlinePadding;
			public static int vpi_footerLineHeight;
			public static int vpi_footerPadding;
			public static int vpi_orientation;
			public static int vpi_pageColor;
			public static int vpi_radius;
			public static int vpi_selectedBold;
			public static int vpi_selectedColor;
			public static int vpi_snap;
			public static int vpi_strokeColor;
			public static int vpi_strokeWidth;
			public static int vpi_textColor;
			public static int vpi_textSize;
			public static int vpi_titlePadding;
			public static int vpi_topPadding;
		}

		public class Boolean
		{
			public static int default_circle_indicator_centered;
			public static int default_circle_indicator_snap;
			public static int default_title_indicator_selected_bold;
		}

		public class Color
		{
			public static int default_circle_indicator_fill_color;
			public static int default_circle_indicator_page_color;
			public static int default_circle_indicator_stroke_color;
			public static int default_title_indicator_footer_color;
			public static int default_title_indicator_selected_color;
			public static int default_title_indicator_text_color;
			public static int vpi__background_holo_dark;
			public static int vpi__background_holo_light;
			public static int vpi__bright_foreground_disabled_holo_dark;
			public static int vpi__bright_foreground_disabled_holo_light;
			public static int vpi__bright_foreground_holo_dark;
			public static int vpi__bright_foreground_holo_light;
			public static int vpi__bright_foreground_inverse_holo_dark;
			public static int vpi__bright_foreground_inverse_holo_light;
			public static int vpi__dark_theme;
			public static int vpi__light_theme;
		}

		public class Dimension
		{
			public static int default_circle_indicator_radius;
			public static int default_circle_indicator_stroke_width;
			public static int default_title_indicator_clip_padding;
			public static int default_title_indicator_footer_indicator_height;
			public static int default_title_indicator_footer_indicator_underline_padding;
			public static int default_title_indicator_footer_line_height;
			public static int default_title_indicator_footer_padding;
			public static int default_title_indicator_text_size;
			public static int default_title_indicator_title_padding;
			public static int default_title_indicator_top_padding;
		}

		public class Drawable
		{
			public static int custom_tab_indicator;
			public static int custom_tab_indicator_focused;
			public static int custom_tab_indicator_selected;
			public static int custom_tab_indicator_selected_focused;
			public static int custom_tab_indicator_selected_pressed;
			public static int custom_tab_indicator_unselected;
			public static int custom_tab_indicator_unselected_focused;
			public static int custom_tab_indicator_unselected_pressed;
			public static int vpi__tab_indicator;
			public static int vpi__tab_selected_focused_holo;
			public static int vpi__tab_selected_holo;
			public static int vpi__tab_selected_pressed_holo;
			public static int vpi__tab_unselected_focused_holo;
			public static int vpi__tab_unselected_holo;
			public static int vpi__tab_unselected_pressed_holo;
		}

		public class Id
		{
			public static int horizontal;
			public static int indicator;
			public static int none;
			public static int pager;
			public static int triangle;
			public static int underline;
			public static int vertical;
		}

		public class Integer
		{
			public static int default_circle_indicator_orientation;
			public static int default_title_indicator_footer_indicator_style;
		}

		public class Layout
		{
			public static int themed_circles;
			public static int themed_titles;
			public static int vpi__tab;
		}

		public class Style
		{
			public static int CustomCirclePageIndicator;
			public static int CustomTabPageIndicator;
			public static int CustomTabPageIndicator_Text;
			public static int CustomTitlePageIndicator;
			public static int StyledIndicators;
			public static int TextAppearance_TabPageIndicator;
			public static int Theme_PageIndicatorDefaults;
			public static int Widget;
			public static int Widget_CirclePageIndicator;
			public static int Widget_TabPageIndicator;
			public static int Widget_TabPageIndicator_Text;
			public static int Widget_TitlePageIndicator;
		}

		public class Styleable
		{
			/// <summary>
			/// The styleable arrays (CirclePageIndicator, TitlePageIndicator, ViewPagerIndicator)
			/// start as null here. The library's generated class creates them filled with attribute
			/// ids.
			/// </summary>
			public static int[] CirclePageIndicator;
			public static int CirclePageIndicator_vpi_centered;
			public static int CirclePageIndicator_vpi_fillColor;
			public static int CirclePageIndicator_vpi_orientation;
			public static int CirclePageIndicator_vpi_pageColor;
			public static int CirclePageIndicator_vpi_radius;
			public static int CirclePageIndicator_vpi_snap;
			public static int CirclePageIndicator_vpi_strokeColor;
			public static int CirclePageIndicator_vpi_strokeWidth;
			public static int[] TitlePageIndicator;
			public static int TitlePageIndicator_vpi_clipPadding;
			public static int TitlePageIndicator_vpi_footerColor;
			public static int TitlePageIndicator_vpi_footerIndicatorHeight;
			public static int TitlePageIndicator_vpi_footerIndicatorStyle;
			public static int TitlePageIndicator_vpi_footerIndicatorUnderlinePadding;
			public static int TitlePageIndicator_vpi_footerLineHeight;
			public static int TitlePageIndicator_vpi_footerPadding;
			public static int TitlePageIndicator_vpi_selectedBold;
			public static int TitlePageIndicator_vpi_selectedColor;
			public static int TitlePageIndicator_vpi_textColor;
			public static int TitlePageIndicator_vpi_textSize;
			public static int TitlePageIndicator_vpi_titlePadding;
			public static int TitlePageIndicator_vpi_topPadding;
			public static int[] ViewPagerIndicator;
			public static int ViewPagerIndicator_vpiCirclePageIndicatorStyle;
			public static int ViewPagerIndicator_vpiTabPageIndicatorStyle;
			public static int ViewPagerIndicator_vpiTabTextStyle;
			public static int ViewPagerIndicator_vpiTitlePageIndicatorStyle;
		}
	}
}
