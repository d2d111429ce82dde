#pragma warning disable 1591

namespace Zalvidor.Droid {
    
    
    /// <summary>
    ///  Class containing all the different resources defined by Android package
    ///   All resource items are grouped by type using nested classes
    /// </summary>
    public partial class Resource {
        
        public class Color {
            
            // aapt resource value: 0x7f0d021a
            public const int abc_background_cache_hint_selector_material_dark = 2131427866;
            
            // aapt resource value: 0x7f0d021b
            public const int abc_background_cache_hint_selector_material_light = 2131427867;
            
            // aapt resource value: 0x7f0d021c
            public const int abc_btn_colored_borderless_text_material = 2131427868;
            
            // aapt resource value: 0x7f0d021d
            public const int abc_btn_colored_text_material = 2131427869;
            
            // aapt resource value: 0x7f0d021e
            public const int abc_color_highlight_material = 2131427870;
            
            // aapt resource value: 0x7f0d021f
            public const int abc_hint_foreground_material_dark = 2131427871;
            
            // aapt resource value: 0x7f0d0220
            public const int abc_hint_foreground_material_light = 2131427872;
            
            // aapt resource value: 0x7f0d018a
            public const int abc_input_method_navigation_guard = 2131427722;
            
            // aapt resource value: 0x7f0d0221
            public const int abc_primary_text_disable_only_material_dark = 2131427873;
            
            // aapt resource value: 0x7f0d0222
            public const int abc_primary_text_disable_only_material_light = 2131427874;
            
            // aapt resource value: 0x7f0d0223
            public const int abc_primary_text_material_dark = 2131427875;
            
            // aapt resource value: 0x7f0d0224
            public const int abc_primary_text_material_light = 2131427876;
            
            // aapt resource value: 0x7f0d0225
            public const int abc_search_url_text = 2131427877;
            
            // aapt resource value: 0x7f0d018b
            public const int abc_search_url_text_normal = 2131427723;
            
            // aapt resource value: 0x7f0d018c
            public const int abc_search_url_text_pressed = 2131427724;
            
            // aapt resource value: 0x7f0d018d
            public const int abc_search_url_text_selected = 2131427725;
            
            // aapt resource value: 0x7f0d0226
            public const int abc_secondary_text_material_dark = 2131427878;
            
            // aapt resource value: 0x7f0d0227
            public const int abc_secondary_text_material_light = 2131427879;
            
            // aapt resource value: 0x7f0d0228
            public const int abc_tint_btn_checkable = 2131427880;
            
            // aapt resource value: 0x7f0d0229
            public const int abc_tint_default = 2131427881;
            
            // aapt resource value: 0x7f0d022a
            public const int abc_tint_edittext = 2131427882;
            
            // aapt resource value: 0x7f0d022b
            public const int abc_tint_seek_thumb = 2131427883;
            
            // aapt resource value: 0x7f0d022c
            public const int abc_tint_spinner = 2131427884;
            
            // aapt resource value: 0x7f0d022d
            public const int abc_tint_switch_track = 2131427885;
            
            // aapt resource value: 0x7f0d018e
            public const int accent_material_dark = 2131427726;
            
            // aapt resource value: 0x7f0d018f
            public const int accent_material_light = 2131427727;
            
            // aapt resource value: 0x7f0d0190
            public const int background_floating_material_dark = 2131427728;
            
            // aapt resource value: 0x7f0d0191
            public const int background_floating_material_light = 2131427729;
            
            // aapt resource value: 0x7f0d0192
            public const int background_material_dark = 2131427730;
            
            // aapt resource value: 0x7f0d0193
            public const int background_material_light = 2131427731;
            
            // aapt resource value: 0x7f0d020a
            public const int black = 2131427850;
            
            // aapt resource value: 0x7f0d020e
            public const int black_50 = 2131427854;
            
            // aapt resource value: 0x7f0d020f
            public const int black_60 = 2131427855;
            
            // aapt resource value: 0x7f0d020b
            public const int bluish_grey = 2131427851;
            
            // aapt resource value: 0x7f0d020c
            public const int bluish_grey_highlited = 2131427852;
            
            // aapt resource value: 0x7f0d0194
            public const int bright_foreground_disabled_material_dark = 2131427732;
            
            // aapt resource value: 0x7f0d0195
            public const int bright_foreground_disabled_material_light = 2131427733;
            
            // aapt resource value: 0x7f0d0196
            public const int bright_foreground_inverse_material_dark = 2131427734;
            
            // aapt resource value: 0x7f0d0197
            public const int bright_foreground_inverse_material_light = 2131427735;
            
            // aapt resource value: 0x7f0d0198
            public const int bright_foreground_material_dark = 2131427736;
            
            // aapt resource value: 0x7f0d0199
            public const int bright_foreground_material_light = 2131427737;
            
            // aapt resource value: 0x7f0d01da
            public const int browser_actions_bg_grey = 2131427802;
            
            // aapt resource value: 0x7f0d01db
            public const int browser_actions_divider_color = 2131427803;
            
            // aapt resource value: 0x7f0d01dc
            public const int browser_actions_text_color = 2131427804;
            
            // aapt resource value: 0x7f0d01dd
            public const int browser_actions_title_color = 2131427805;
            
            // aapt resource value: 0x7f0d019a
            public const int button_material_dark = 2131427738;
            
            // aapt resource value: 0x7f0d019b
            public const int button_material_light = 2131427739;
            
            // aapt resource value: 0x7f0d0186
            public const int cardview_dark_background = 2131427718;
            
            // aapt resource value: 0x7f0d0187
            public const int cardview_light_background = 2131427719;
            
            // aapt resource value: 0x7f0d0188
            public const int cardview_shadow_end_color = 2131427720;
            
            // aapt resource value: 0x7f0d0189
            public const int cardview_shadow_start_color = 2131427721;
            
            // aapt resource value: 0x7f0d0214
            public const int cloudy_blue = 2131427860;
            
            // aapt resource value: 0x7f0d01fa
            public const int colorAccent = 2131427834;
            
            // aapt resource value: 0x7f0d01f8
            public const int colorPrimary = 2131427832;
            
            // aapt resource value: 0x7f0d01f9
            public const int colorPrimaryDark = 2131427833;
            
            // aapt resource value: 0x7f0d0179
            public const int com_facebook_blue = 2131427705;
            
            // aapt resource value: 0x7f0d017a
            public const int com_facebook_button_background_color = 2131427706;
            
            // aapt resource value: 0x7f0d017b
            public const int com_facebook_button_background_color_disabled = 2131427707;
            
            // aapt resource value: 0x7f0d017c
            public const int com_facebook_button_background_color_focused = 2131427708;
            
            // aapt resource value: 0x7f0d017d
            public const int com_facebook_button_background_color_focused_disabled = 2131427709;
            
            // aapt resource value: 0x7f0d017e
            public const int com_facebook_button_background_color_pressed = 2131427710;
            
            // aapt resource value: 0x7f0d017f
            public const int com_facebook_button_background_color_selected = 2131427711;
            
            // aapt resource value: 0x7f0d0180
            public const int com_facebook_button_border_color_focused = 2131427712;
            
            // aapt resource value: 0x7f0d0176
            public const int com_facebook_button_send_background_color = 2131427702;
            
            // aapt resource value: 0x7f0d0177
            public const int com_facebook_button_send_background_color_pressed = 2131427703;
            
            // aapt resource value: 0x7f0d022e
            public const int com_facebook_button_text_color = 2131427886;
            
            // aapt resource value: 0x7f0d0181
            public const int com_facebook_device_auth_text = 2131427713;
            
            // aapt resource value: 0x7f0d0182
            public const int com_facebook_likeboxcountview_border_color = 2131427714;
            
            // aapt resource value: 0x7f0d0183
            public const int com_facebook_likeboxcountview_text_color = 2131427715;
            
            // aapt resource value: 0x7f0d0184
            public const int com_facebook_likeview_text_color = 2131427716;
            
            // aapt resource value: 0x7f0d0178
            public const int com_facebook_messenger_blue = 2131427704;
            
            // aapt resource value: 0x7f0d022f
            public const int com_facebook_send_button_text_color = 2131427887;
            
            // aapt resource value: 0x7f0d0185
            public const int com_smart_login_code = 2131427717;
            
            // aapt resource value: 0x7f0d0230
            public const int common_google_signin_btn_text_dark = 2131427888;
            
            // aapt resource value: 0x7f0d0006
            public const int common_google_signin_btn_text_dark_default = 2131427334;
            
            // aapt resource value: 0x7f0d0007
            public const int common_google_signin_btn_text_dark_disabled = 2131427335;
            
            // aapt resource value: 0x7f0d0008
            public const int common_google_signin_btn_text_dark_focused = 2131427336;
            
            // aapt resource value: 0x7f0d0009
            public const int common_google_signin_btn_text_dark_pressed = 2131427337;
            
            // aapt resource value: 0x7f0d0231
            public const int common_google_signin_btn_text_light = 2131427889;
            
            // aapt resource value: 0x7f0d000a
            public const int common_google_signin_btn_text_light_default = 2131427338;
            
            // aapt resource value: 0x7f0d000b
            public const int common_google_signin_btn_text_light_disabled = 2131427339;
            
            // aapt resource value: 0x7f0d000c
            public const int common_google_signin_btn_text_light_focused = 2131427340;
            
            // aapt resource value: 0x7f0d000d
            public const int common_google_signin_btn_text_light_pressed = 2131427341;
            
            // aapt resource value: 0x7f0d0232
            public const int common_google_signin_btn_tint = 2131427890;
            
            // aapt resource value: 0x7f0d01fe
            public const int coral_pink = 2131427838;
            
            // aapt resource value: 0x7f0d01e8
            public const int default_circle_indicator_fill_color = 2131427816;
            
            // aapt resource value: 0x7f0d01e9
            public const int default_circle_indicator_page_color = 2131427817;
            
            // aapt resource value: 0x7f0d01ea
            public const int default_circle_indicator_stroke_color = 2131427818;
            
            // aapt resource value: 0x7f0d01eb
            public const int default_title_indicator_footer_color = 2131427819;
            
            // aapt resource value: 0x7f0d01ec
            public const int default_title_indicator_selected_color = 2131427820;
            
            // aapt resource value: 0x7f0d01ed
            public const int default_title_indicator_text_color = 2131427821;
            
            // aapt resource value: 0x7f0d01ff
            public const int denim_blue = 2131427839;
            
            // aapt resource value: 0x7f0d01c7
            public const int design_bottom_navigation_shadow_color = 2131427783;
            
            // aapt resource value: 0x7f0d01c8
            public const int design_default_color_primary = 2131427784;
            
            // aapt resource value: 0x7f0d01c9
            public const int design_default_color_primary_dark = 2131427785;
            
            // aapt resource value: 0x7f0d0233
            public const int design_error = 2131427891;
            
            // aapt resource value: 0x7f0d01ca
            public const int design_fab_shadow_end_color = 2131427786;
            
            // aapt resource value: 0x7f0d01cb
            public const int design_fab_shadow_mid_color = 2131427787;
            
            // aapt resource value: 0x7f0d01cc
            public const int design_fab_shadow_start_color = 2131427788;
            
            // aapt resource value: 0x7f0d01cd
            public const int design_fab_stroke_end_inner_color = 2131427789;
            
            // aapt resource value: 0x7f0d01ce
            public const int design_fab_stroke_end_outer_color = 2131427790;
            
            // aapt resource value: 0x7f0d01cf
            public const int design_fab_stroke_top_inner_color = 2131427791;
            
            // aapt resource value: 0x7f0d01d0
            public const int design_fab_stroke_top_outer_color = 2131427792;
            
            // aapt resource value: 0x7f0d01d1
            public const int design_snackbar_background_color = 2131427793;
            
            // aapt resource value: 0x7f0d0234
            public const int design_tint_password_toggle = 2131427892;
            
            // aapt resource value: 0x7f0d019c
            public const int dim_foreground_disabled_material_dark = 2131427740;
            
            // aapt resource value: 0x7f0d019d
            public const int dim_foreground_disabled_material_light = 2131427741;
            
            // aapt resource value: 0x7f0d019e
            public const int dim_foreground_material_dark = 2131427742;
            
            // aapt resource value: 0x7f0d019f
            public const int dim_foreground_material_light = 2131427743;
            
            // aapt resource value: 0x7f0d0215
            public const int dirty_blue = 2131427861;
            
            // aapt resource value: 0x7f0d0216
            public const int dropshadow = 2131427862;
            
            // aapt resource value: 0x7f0d01a0
            public const int error_color_material_dark = 2131427744;
            
            // aapt resource value: 0x7f0d01a1
            public const int error_color_material_light = 2131427745;
            
            // aapt resource value: 0x7f0d01a2
            public const int foreground_material_dark = 2131427746;
            
            // aapt resource value: 0x7f0d01a3
            public const int foreground_material_light = 2131427747;
            
            // aapt resource value: 0x7f0d0213
            public const int full_black = 2131427859;
            
            // aapt resource value: 0x7f0d0209
            public const int grapefruit = 2131427849;
            
            // aapt resource value: 0x7f0d01fc
            public const int greyish_brown = 2131427836;
            
            // aapt resource value: 0x7f0d01a4
            public const int highlighted_text_material_dark = 2131427748;
            
            // aapt resource value: 0x7f0d01a5
            public const int highlighted_text_material_light = 2131427749;
            
            // aapt resource value: 0x7f0d01ee
            public const int hockeyapp_background_header = 2131427822;
            
            // aapt resource value: 0x7f0d01ef
            public const int hockeyapp_background_light = 2131427823;
            
            // aapt resource value: 0x7f0d01f0
            public const int hockeyapp_background_white = 2131427824;
            
            // aapt resource value: 0x7f0d01f1
            public const int hockeyapp_button_background = 2131427825;
            
            // aapt resource value: 0x7f0d01f2
            public const int hockeyapp_button_background_pressed = 2131427826;
            
            // aapt resource value: 0x7f0d01f3
            public const int hockeyapp_button_background_selected = 2131427827;
            
            // aapt resource value: 0x7f0d01f4
            public const int hockeyapp_text_black = 2131427828;
            
            // aapt resource value: 0x7f0d01f5
            public const int hockeyapp_text_light = 2131427829;
            
            // aapt resource value: 0x7f0d01f6
            public const int hockeyapp_text_normal = 2131427830;
            
            // aapt resource value: 0x7f0d01f7
            public const int hockeyapp_text_white = 2131427831;
            
            // aapt resource value: 0x7f0d020d
            public const int marine = 2131427853;
            
            // aapt resource value: 0x7f0d01a6
            public const int material_blue_grey_800 = 2131427750;
            
            // aapt resource value: 0x7f0d01a7
            public const int material_blue_grey_900 = 2131427751;
            
            // aapt resource value: 0x7f0d01a8
            public const int material_blue_grey_950 = 2131427752;
            
            // aapt resource value: 0x7f0d01a9
            public const int material_deep_teal_200 = 2131427753;
            
            // aapt resource value: 0x7f0d01aa
            public const int material_deep_teal_500 = 2131427754;
            
            // aapt resource value: 0x7f0d01ab
            public const int material_grey_100 = 2131427755;
            
            // aapt resource value: 0x7f0d01ac
            public const int material_grey_300 = 2131427756;
            
            // aapt resource value: 0x7f0d01ad
            public const int material_grey_50 = 2131427757;
            
            // aapt resource value: 0x7f0d01ae
            public const int material_grey_600 = 2131427758;
            
            // aapt resource value: 0x7f0d01af
            public const int material_grey_800 = 2131427759;
            
            // aapt resource value: 0x7f0d01b0
            public const int material_grey_850 = 2131427760;
            
            // aapt resource value: 0x7f0d01b1
            public const int material_grey_900 = 2131427761;
            
            // aapt resource value: 0x7f0d0212
            public const int metallic_blue = 2131427858;
            
            // aapt resource value: 0x7f0d0235
            public const int mtrl_bottom_nav_colored_item_tint = 2131427893;
            
            // aapt resource value: 0x7f0d0236
            public const int mtrl_bottom_nav_item_tint = 2131427894;
            
            // aapt resource value: 0x7f0d01d2
            public const int mtrl_btn_bg_color_disabled = 2131427794;
            
            // aapt resource value: 0x7f0d0237
            public const int mtrl_btn_bg_color_selector = 2131427895;
            
            // aapt resource value: 0x7f0d0238
            public const int mtrl_btn_ripple_color = 2131427896;
            
            // aapt resource value: 0x7f0d0239
            public const int mtrl_btn_stroke_color_selector = 2131427897;
            
            // aapt resource value: 0x7f0d023a
            public const int mtrl_btn_text_btn_ripple_color = 2131427898;
            
            // aapt resource value: 0x7f0d01d3
            public const int mtrl_btn_text_color_disabled = 2131427795;
            
            // aapt resource value: 0x7f0d023b
            public const int mtrl_btn_text_color_selector = 2131427899;
            
            // aapt resource value: 0x7f0d01d4
            public const int mtrl_btn_transparent_bg_color = 2131427796;
            
            // aapt resource value: 0x7f0d023c
            public const int mtrl_chip_background_color = 2131427900;
            
            // aapt resource value: 0x7f0d023d
            public const int mtrl_chip_close_icon_tint = 2131427901;
            
            // aapt resource value: 0x7f0d023e
            public const int mtrl_chip_ripple_color = 2131427902;
            
            // aapt resource value: 0x7f0d023f
            public const int mtrl_chip_text_color = 2131427903;
            
            // aapt resource value: 0x7f0d0240
            public const int mtrl_fab_ripple_color = 2131427904;
            
            // aapt resource value: 0x7f0d01d5
            public const int mtrl_scrim_color = 2131427797;
            
            // aapt resource value: 0x7f0d0241
            public const int mtrl_tabs_colored_ripple_color = 2131427905;
            
            // aapt resource value: 0x7f0d0242
            public const int mtrl_tabs_icon_color_selector = 2131427906;
            
            // aapt resource value: 0x7f0d0243
            public const int mtrl_tabs_icon_color_selector_colored = 2131427907;
            
            // aapt resource value: 0x7f0d0244
            public const int mtrl_tabs_legacy_text_color_selector = 2131427908;
            
            // aapt resource value: 0x7f0d0245
            public const int mtrl_tabs_ripple_color = 2131427909;
            
            // aapt resource value: 0x7f0d0246
            public const int mtrl_text_btn_text_color_selector = 2131427910;
            
            // aapt resource value: 0x7f0d01d6
            public const int mtrl_textinput_default_box_stroke_color = 2131427798;
            
            // aapt resource value: 0x7f0d01d7
            public const int mtrl_textinput_disabled_color = 2131427799;
            
            // aapt resource value: 0x7f0d01d8
            public const int mtrl_textinput_filled_box_default_background_color = 2131427800;
            
            // aapt resource value: 0x7f0d01d9
            public const int mtrl_textinput_hovered_box_stroke_color = 2131427801;
            
            // aapt resource value: 0x7f0d01de
            public const int notification_action_color_filter = 2131427806;
            
            // aapt resource value: 0x7f0d01df
            public const int notification_icon_bg_color = 2131427807;
            
            // aapt resource value: 0x7f0d01c6
            public const int notification_material_background_media_default_color = 2131427782;
            
            // aapt resource value: 0x7f0d0201
            public const int pale_grey = 2131427841;
            
            // aapt resource value: 0x7f0d0217
            public const int pale_grey_light = 2131427863;
            
            // aapt resource value: 0x7f0d0000
            public const int place_autocomplete_prediction_primary_text = 2131427328;
            
            // aapt resource value: 0x7f0d0001
            public const int place_autocomplete_prediction_primary_text_highlight = 2131427329;
            
            // aapt resource value: 0x7f0d0002
            public const int place_autocomplete_prediction_secondary_text = 2131427330;
            
            // aapt resource value: 0x7f0d0003
            public const int place_autocomplete_search_hint = 2131427331;
            
            // aapt resource value: 0x7f0d0004
            public const int place_autocomplete_search_text = 2131427332;
            
            // aapt resource value: 0x7f0d0005
            public const int place_autocomplete_separator = 2131427333;
            
            // aapt resource value: 0x7f0d000e
            public const int places_autocomplete_error_button = 2131427342;
            
            // aapt resource value: 0x7f0d000f
            public const int places_autocomplete_error_message = 2131427343;
            
            // aapt resource value: 0x7f0d0010
            public const int places_autocomplete_fullscreen_background = 2131427344;
            
            // aapt resource value: 0x7f0d0011
            public const int places_autocomplete_list_background = 2131427345;
            
            // aapt resource value: 0x7f0d0012
            public const int places_autocomplete_prediction_primary_text = 2131427346;
            
            // aapt resource value: 0x7f0d0013
            public const int places_autocomplete_prediction_primary_text_highlight = 2131427347;
            
            // aapt resource value: 0x7f0d0014
            public const int places_autocomplete_prediction_secondary_text = 2131427348;
            
            // aapt resource value: 0x7f0d0015
            public const int places_autocomplete_search_hint = 2131427349;
            
            // aapt resource value: 0x7f0d0016
            public const int places_autocomplete_search_text = 2131427350;
            
            // aapt resource value: 0x7f0d0017
            public const int places_autocomplete_separator = 2131427351;
            
            // aapt resource value: 0x7f0d0018
            public const int places_text_black_alpha_26 = 2131427352;
            
            // aapt resource value: 0x7f0d0019
            public const int places_text_black_alpha_87 = 2131427353;
            
            // aapt resource value: 0x7f0d001a
            public const int places_text_white_alpha_26 = 2131427354;
            
            // aapt resource value: 0x7f0d001b
            public const int places_text_white_alpha_87 = 2131427355;
            
            // aapt resource value: 0x7f0d001c
            public const int places_ui_default_primary = 2131427356;
            
            // aapt resource value: 0x7f0d001d
            public const int places_ui_default_primary_dark = 2131427357;
            
            // aapt resource value: 0x7f0d001e
            public const int places_ui_default_text = 2131427358;
            
            // aapt resource value: 0x7f0d01b2
            public const int primary_dark_material_dark = 2131427762;
            
            // aapt resource value: 0x7f0d01b3
            public const int primary_dark_material_light = 2131427763;
            
            // aapt resource value: 0x7f0d01b4
            public const int primary_material_dark = 2131427764;
            
            // aapt resource value: 0x7f0d01b5
            public const int primary_material_light = 2131427765;
            
            // aapt resource value: 0x7f0d01b6
            public const int primary_text_default_material_dark = 2131427766;
            
            // aapt resource value: 0x7f0d01b7
            public const int primary_text_default_material_light = 2131427767;
            
            // aapt resource value: 0x7f0d01b8
            public const int primary_text_disabled_material_dark = 2131427768;
            
            // aapt resource value: 0x7f0d01b9
            public const int primary_text_disabled_material_light = 2131427769;
            
            // aapt resource value: 0x7f0d001f
            public const int quantum_amber100 = 2131427359;
            
            // aapt resource value: 0x7f0d0020
            public const int quantum_amber200 = 2131427360;
            
            // aapt resource value: 0x7f0d0021
            public const int quantum_amber300 = 2131427361;
            
            // aapt resource value: 0x7f0d0022
            public const int quantum_amber400 = 2131427362;
            
            // aapt resource value: 0x7f0d0023
            public const int quantum_amber50 = 2131427363;
            
            // aapt resource value: 0x7f0d0024
            public const int quantum_amber500 = 2131427364;
            
            // aapt resource value: 0x7f0d0025
            public const int quantum_amber600 = 2131427365;
            
            // aapt resource value: 0x7f0d0026
            public const int quantum_amber700 = 2131427366;
            
            // aapt resource value: 0x7f0d0027
            public const int quantum_amber800 = 2131427367;
            
            // aapt resource value: 0x7f0d0028
            public const int quantum_amber900 = 2131427368;
            
            // aapt resource value: 0x7f0d0029
            public const int quantum_amberA100 = 2131427369;
            
            // aapt resource value: 0x7f0d002a
            public const int quantum_amberA200 = 2131427370;
            
            // aapt resource value: 0x7f0d002b
            public const int quantum_amberA400 = 2131427371;
            
            // aapt resource value: 0x7f0d002c
            public const int quantum_amberA700 = 2131427372;
            
            // aapt resource value: 0x7f0d002d
            public const int quantum_black_100 = 2131427373;
            
            // aapt resource value: 0x7f0d002e
            public const int quantum_black_divider = 2131427374;
            
            // aapt resource value: 0x7f0d002f
            public const int quantum_black_hint_text = 2131427375;
            
            // aapt resource value: 0x7f0d0030
            public const int quantum_black_secondary_text = 2131427376;
            
            // aapt resource value: 0x7f0d0031
            public const int quantum_black_text = 2131427377;
            
            // aapt resource value: 0x7f0d0032
            public const int quantum_bluegrey100 = 2131427378;
            
            // aapt resource value: 0x7f0d0033
            public const int quantum_bluegrey200 = 2131427379;
            
            // aapt resource value: 0x7f0d0034
            public const int quantum_bluegrey300 = 2131427380;
            
            // aapt resource value: 0x7f0d0035
            public const int quantum_bluegrey400 = 2131427381;
            
            // aapt resource value: 0x7f0d0036
            public const int quantum_bluegrey50 = 2131427382;
            
            // aapt resource value: 0x7f0d0037
            public const int quantum_bluegrey500 = 2131427383;
            
            // aapt resource value: 0x7f0d0038
            public const int quantum_bluegrey600 = 2131427384;
            
            // aapt resource value: 0x7f0d0039
            public const int quantum_bluegrey700 = 2131427385;
            
            // aapt resource value: 0x7f0d003a
            public const int quantum_bluegrey800 = 2131427386;
            
            // aapt resource value: 0x7f0d003b
            public const int quantum_bluegrey900 = 2131427387;
            
            // aapt resource value: 0x7f0d003c
            public const int quantum_bluegrey950 = 2131427388;
            
            // aapt resource value: 0x7f0d003d
            public const int quantum_brown = 2131427389;
            
            // aapt resource value: 0x7f0d003e
            public const int quantum_brown100 = 2131427390;
            
            // aapt resource value: 0x7f0d003f
            public const int quantum_brown200 = 2131427391;
            
            // aapt resource value: 0x7f0d0040
            public const int quantum_brown300 = 2131427392;
            
            // aapt resource value: 0x7f0d0041
            public const int quantum_brown400 = 2131427393;
            
            // aapt resource value: 0x7f0d0042
            public const int quantum_brown50 = 2131427394;
            
            // aapt resource value: 0x7f0d0043
            public const int quantum_brown500 = 2131427395;
            
            // aapt resource value: 0x7f0d0044
            public const int quantum_brown600 = 2131427396;
            
            // aapt resource value: 0x7f0d0045
            public const int quantum_brown700 = 2131427397;
            
            // aapt resource value: 0x7f0d0046
            public const int quantum_brown800 = 2131427398;
            
            // aapt resource value: 0x7f0d0047
            public const int quantum_brown900 = 2131427399;
            
            // aapt resource value: 0x7f0d0048
            public const int quantum_cyan = 2131427400;
            
            // aapt resource value: 0x7f0d0049
            public const int quantum_cyan100 = 2131427401;
            
            // aapt resource value: 0x7f0d004a
            public const int quantum_cyan200 = 2131427402;
            
            // aapt resource value: 0x7f0d004b
            public const int quantum_cyan300 = 2131427403;
            
            // aapt resource value: 0x7f0d004c
            public const int quantum_cyan400 = 2131427404;
            
            // aapt resource value: 0x7f0d004d
            public const int quantum_cyan50 = 2131427405;
            
            // aapt resource value: 0x7f0d004e
            public const int quantum_cyan500 = 2131427406;
            
            // aapt resource value: 0x7f0d004f
            public const int quantum_cyan600 = 2131427407;
            
            // aapt resource value: 0x7f0d0050
            public const int quantum_cyan700 = 2131427408;
            
            // aapt resource value: 0x7f0d0051
            public const int quantum_cyan800 = 2131427409;
            
            // aapt resource value: 0x7f0d0052
            public const int quantum_cyan900 = 2131427410;
            
            // aapt resource value: 0x7f0d0053
            public const int quantum_cyanA100 = 2131427411;
            
            // aapt resource value: 0x7f0d0054
            public const int quantum_cyanA200 = 2131427412;
            
            // aapt resource value: 0x7f0d0055
            public const int quantum_cyanA400 = 2131427413;
            
            // aapt resource value: 0x7f0d0056
            public const int quantum_cyanA700 = 2131427414;
            
            // aapt resource value: 0x7f0d0057
            public const int quantum_deeporange = 2131427415;
            
            // aapt resource value: 0x7f0d0058
            public const int quantum_deeporange100 = 2131427416;
            
            // aapt resource value: 0x7f0d0059
            public const int quantum_deeporange200 = 2131427417;
            
            // aapt resource value: 0x7f0d005a
            public const int quantum_deeporange300 = 2131427418;
            
            // aapt resource value: 0x7f0d005b
            public const int quantum_deeporange400 = 2131427419;
            
            // aapt resource value: 0x7f0d005c
            public const int quantum_deeporange50 = 2131427420;
            
            // aapt resource value: 0x7f0d005d
            public const int quantum_deeporange500 = 2131427421;
            
            // aapt resource value: 0x7f0d005e
            public const int quantum_deeporange600 = 2131427422;
            
            // aapt resource value: 0x7f0d005f
            public const int quantum_deeporange700 = 2131427423;
            
            // aapt resource value: 0x7f0d0060
            public const int quantum_deeporange800 = 2131427424;
            
            // aapt resource value: 0x7f0d0061
            public const int quantum_deeporange900 = 2131427425;
            
            // aapt resource value: 0x7f0d0062
            public const int quantum_deeporangeA100 = 2131427426;
            
            // aapt resource value: 0x7f0d0063
            public const int quantum_deeporangeA200 = 2131427427;
            
            // aapt resource value: 0x7f0d0064
            public const int quantum_deeporangeA400 = 2131427428;
            
            // aapt resource value: 0x7f0d0065
            public const int quantum_deeporangeA700 = 2131427429;
            
            // aapt resource value: 0x7f0d0066
            public const int quantum_deeppurple = 2131427430;
            
            // aapt resource value: 0x7f0d0067
            public const int quantum_deeppurple100 = 2131427431;
            
            // aapt resource value: 0x7f0d0068
            public const int quantum_deeppurple200 = 2131427432;
            
            // aapt resource value: 0x7f0d0069
            public const int quantum_deeppurple300 = 2131427433;
            
            // aapt resource value: 0x7f0d006a
            public const int quantum_deeppurple400 = 2131427434;
            
            // aapt resource value: 0x7f0d006b
            public const int quantum_deeppurple50 = 2131427435;
            
            // aapt resource value: 0x7f0d006c
            public const int quantum_deeppurple500 = 2131427436;
            
            // aapt resource value: 0x7f0d006d
            public const int quantum_deeppurple600 = 2131427437;
            
            // aapt resource value: 0x7f0d006e
            public const int quantum_deeppurple700 = 2131427438;
            
            // aapt resource value: 0x7f0d006f
            public const int quantum_deeppurple800 = 2131427439;
            
            // aapt resource value: 0x7f0d0070
            public const int quantum_deeppurple900 = 2131427440;
            
            // aapt resource value: 0x7f0d0071
            public const int quantum_deeppurpleA100 = 2131427441;
            
            // aapt resource value: 0x7f0d0072
            public const int quantum_deeppurpleA200 = 2131427442;
            
            // aapt resource value: 0x7f0d0073
            public const int quantum_deeppurpleA400 = 2131427443;
            
            // aapt resource value: 0x7f0d0074
            public const int quantum_deeppurpleA700 = 2131427444;
            
            // aapt resource value: 0x7f0d0075
            public const int quantum_error_dark = 2131427445;
            
            // aapt resource value: 0x7f0d0076
            public const int quantum_error_light = 2131427446;
            
            // aapt resource value: 0x7f0d0077
            public const int quantum_googblue = 2131427447;
            
            // aapt resource value: 0x7f0d0078
            public const int quantum_googblue100 = 2131427448;
            
            // aapt resource value: 0x7f0d0079
            public const int quantum_googblue200 = 2131427449;
            
            // aapt resource value: 0x7f0d007a
            public const int quantum_googblue300 = 2131427450;
            
            // aapt resource value: 0x7f0d007b
            public const int quantum_googblue400 = 2131427451;
            
            // aapt resource value: 0x7f0d007c
            public const int quantum_googblue50 = 2131427452;
            
            // aapt resource value: 0x7f0d007d
            public const int quantum_googblue500 = 2131427453;
            
            // aapt resource value: 0x7f0d007e
            public const int quantum_googblue600 = 2131427454;
            
            // aapt resource value: 0x7f0d007f
            public const int quantum_googblue700 = 2131427455;
            
            // aapt resource value: 0x7f0d0080
            public const int quantum_googblue800 = 2131427456;
            
            // aapt resource value: 0x7f0d0081
            public const int quantum_googblue900 = 2131427457;
            
            // aapt resource value: 0x7f0d0082
            public const int quantum_googblueA100 = 2131427458;
            
            // aapt resource value: 0x7f0d0083
            public const int quantum_googblueA200 = 2131427459;
            
            // aapt resource value: 0x7f0d0084
            public const int quantum_googblueA400 = 2131427460;
            
            // aapt resource value: 0x7f0d0085
            public const int quantum_googblueA700 = 2131427461;
            
            // aapt resource value: 0x7f0d0086
            public const int quantum_googgreen = 2131427462;
            
            // aapt resource value: 0x7f0d0087
            public const int quantum_googgreen100 = 2131427463;
            
            // aapt resource value: 0x7f0d0088
            public const int quantum_googgreen200 = 2131427464;
            
            // aapt resource value: 0x7f0d0089
            public const int quantum_googgreen300 = 2131427465;
            
            // aapt resource value: 0x7f0d008a
            public const int quantum_googgreen400 = 2131427466;
            
            // aapt resource value: 0x7f0d008b
            public const int quantum_googgreen50 = 2131427467;
            
            // aapt resource value: 0x7f0d008c
            public const int quantum_googgreen500 = 2131427468;
            
            // aapt resource value: 0x7f0d008d
            public const int quantum_googgreen600 = 2131427469;
            
            // aapt resource value: 0x7f0d008e
            public const int quantum_googgreen700 = 2131427470;
            
            // aapt resource value: 0x7f0d008f
            public const int quantum_googgreen800 = 2131427471;
            
            // aapt resource value: 0x7f0d0090
            public const int quantum_googgreen900 = 2131427472;
            
            // aapt resource value: 0x7f0d0091
            public const int quantum_googgreenA100 = 2131427473;
            
            // aapt resource value: 0x7f0d0092
            public const int quantum_googgreenA200 = 2131427474;
            
            // aapt resource value: 0x7f0d0093
            public const int quantum_googgreenA400 = 2131427475;
            
            // aapt resource value: 0x7f0d0094
            public const int quantum_googgreenA700 = 2131427476;
            
            // aapt resource value: 0x7f0d0095
            public const int quantum_googred = 2131427477;
            
            // aapt resource value: 0x7f0d0096
            public const int quantum_googred100 = 2131427478;
            
            // aapt resource value: 0x7f0d0097
            public const int quantum_googred200 = 2131427479;
            
            // aapt resource value: 0x7f0d0098
            public const int quantum_googred300 = 2131427480;
            
            // aapt resource value: 0x7f0d0099
            public const int quantum_googred400 = 2131427481;
            
            // aapt resource value: 0x7f0d009a
            public const int quantum_googred50 = 2131427482;
            
            // aapt resource value: 0x7f0d009b
            public const int quantum_googred500 = 2131427483;
            
            // aapt resource value: 0x7f0d009c
            public const int quantum_googred600 = 2131427484;
            
            // aapt resource value: 0x7f0d009d
            public const int quantum_googred700 = 2131427485;
            
            // aapt resource value: 0x7f0d009e
            public const int quantum_googred800 = 2131427486;
            
            // aapt resource value: 0x7f0d009f
            public const int quantum_googred900 = 2131427487;
            
            // aapt resource value: 0x7f0d00a0
            public const int quantum_googredA100 = 2131427488;
            
            // aapt resource value: 0x7f0d00a1
            public const int quantum_googredA200 = 2131427489;
            
            // aapt resource value: 0x7f0d00a2
            public const int quantum_googredA400 = 2131427490;
            
            // aapt resource value: 0x7f0d00a3
            public const int quantum_googredA700 = 2131427491;
            
            // aapt resource value: 0x7f0d00a4
            public const int quantum_googyellow = 2131427492;
            
            // aapt resource value: 0x7f0d00a5
            public const int quantum_googyellow100 = 2131427493;
            
            // aapt resource value: 0x7f0d00a6
            public const int quantum_googyellow200 = 2131427494;
            
            // aapt resource value: 0x7f0d00a7
            public const int quantum_googyellow300 = 2131427495;
            
            // aapt resource value: 0x7f0d00a8
            public const int quantum_googyellow400 = 2131427496;
            
            // aapt resource value: 0x7f0d00a9
            public const int quantum_googyellow50 = 2131427497;
            
            // aapt resource value: 0x7f0d00aa
            public const int quantum_googyellow500 = 2131427498;
            
            // aapt resource value: 0x7f0d00ab
            public const int quantum_googyellow600 = 2131427499;
            
            // aapt resource value: 0x7f0d00ac
            public const int quantum_googyellow700 = 2131427500;
            
            // aapt resource value: 0x7f0d00ad
            public const int quantum_googyellow800 = 2131427501;
            
            // aapt resource value: 0x7f0d00ae
            public const int quantum_googyellow900 = 2131427502;
            
            // aapt resource value: 0x7f0d00af
            public const int quantum_googyellowA100 = 2131427503;
            
            // aapt resource value: 0x7f0d00b0
            public const int quantum_googyellowA200 = 2131427504;
            
            // aapt resource value: 0x7f0d00b1
            public const int quantum_googyellowA400 = 2131427505;
            
            // aapt resource value: 0x7f0d00b2
            public const int quantum_googyellowA700 = 2131427506;
            
            // aapt resource value: 0x7f0d00b3
            public const int quantum_grey = 2131427507;
            
            // aapt resource value: 0x7f0d00b4
            public const int quantum_grey100 = 2131427508;
            
            // aapt resource value: 0x7f0d00b5
            public const int quantum_grey200 = 2131427509;
            
            // aapt resource value: 0x7f0d00b6
            public const int quantum_grey300 = 2131427510;
            
            // aapt resource value: 0x7f0d00b7
            public const int quantum_grey400 = 2131427511;
            
            // aapt resource value: 0x7f0d00b8
            public const int quantum_grey50 = 2131427512;
            
            // aapt resource value: 0x7f0d00b9
            public const int quantum_grey500 = 2131427513;
            
            // aapt resource value: 0x7f0d00ba
            public const int quantum_grey600 = 2131427514;
            
            // aapt resource value: 0x7f0d00bb
            public const int quantum_grey700 = 2131427515;
            
            // aapt resource value: 0x7f0d00bc
            public const int quantum_grey800 = 2131427516;
            
            // aapt resource value: 0x7f0d00bd
            public const int quantum_grey900 = 2131427517;
            
            // aapt resource value: 0x7f0d00be
            public const int quantum_greyblack1000 = 2131427518;
            
            // aapt resource value: 0x7f0d00bf
            public const int quantum_greywhite1000 = 2131427519;
            
            // aapt resource value: 0x7f0d00c0
            public const int quantum_indigo = 2131427520;
            
            // aapt resource value: 0x7f0d00c1
            public const int quantum_indigo100 = 2131427521;
            
            // aapt resource value: 0x7f0d00c2
            public const int quantum_indigo200 = 2131427522;
            
            // aapt resource value: 0x7f0d00c3
            public const int quantum_indigo300 = 2131427523;
            
            // aapt resource value: 0x7f0d00c4
            public const int quantum_indigo400 = 2131427524;
            
            // aapt resource value: 0x7f0d00c5
            public const int quantum_indigo50 = 2131427525;
            
            // aapt resource value: 0x7f0d00c6
            public const int quantum_indigo500 = 2131427526;
            
            // aapt resource value: 0x7f0d00c7
            public const int quantum_indigo600 = 2131427527;
            
            // aapt resource value: 0x7f0d00c8
            public const int quantum_indigo700 = 2131427528;
            
            // aapt resource value: 0x7f0d00c9
            public const int quantum_indigo800 = 2131427529;
            
            // aapt resource value: 0x7f0d00ca
            public const int quantum_indigo900 = 2131427530;
            
            // aapt resource value: 0x7f0d00cb
            public const int quantum_indigoA100 = 2131427531;
            
            // aapt resource value: 0x7f0d00cc
            public const int quantum_indigoA200 = 2131427532;
            
            // aapt resource value: 0x7f0d00cd
            public const int quantum_indigoA400 = 2131427533;
            
            // aapt resource value: 0x7f0d00ce
            public const int quantum_indigoA700 = 2131427534;
            
            // aapt resource value: 0x7f0d00cf
            public const int quantum_lightblue = 2131427535;
            
            // aapt resource value: 0x7f0d00d0
            public const int quantum_lightblue100 = 2131427536;
            
            // aapt resource value: 0x7f0d00d1
            public const int quantum_lightblue200 = 2131427537;
            
            // aapt resource value: 0x7f0d00d2
            public const int quantum_lightblue300 = 2131427538;
            
            // aapt resource value: 0x7f0d00d3
            public const int quantum_lightblue400 = 2131427539;
            
            // aapt resource value: 0x7f0d00d4
            public const int quantum_lightblue50 = 2131427540;
            
            // aapt resource value: 0x7f0d00d5
            public const int quantum_lightblue500 = 2131427541;
            
            // aapt resource value: 0x7f0d00d6
            public const int quantum_lightblue600 = 2131427542;
            
            // aapt resource value: 0x7f0d00d7
            public const int quantum_lightblue700 = 2131427543;
            
            // aapt resource value: 0x7f0d00d8
            public const int quantum_lightblue800 = 2131427544;
            
            // aapt resource value: 0x7f0d00d9
            public const int quantum_lightblue900 = 2131427545;
            
            // aapt resource value: 0x7f0d00da
            public const int quantum_lightblueA100 = 2131427546;
            
            // aapt resource value: 0x7f0d00db
            public const int quantum_lightblueA200 = 2131427547;
            
            // aapt resource value: 0x7f0d00dc
            public const int quantum_lightblueA400 = 2131427548;
            
            // aapt resource value: 0x7f0d00dd
            public const int quantum_lightblueA700 = 2131427549;
            
            // aapt resource value: 0x7f0d00de
            public const int quantum_lightgreen = 2131427550;
            
            // aapt resource value: 0x7f0d00df
            public const int quantum_lightgreen100 = 2131427551;
            
            // aapt resource value: 0x7f0d00e0
            public const int quantum_lightgreen200 = 2131427552;
            
            // aapt resource value: 0x7f0d00e1
            public const int quantum_lightgreen300 = 2131427553;
            
            // aapt resource value: 0x7f0d00e2
            public const int quantum_lightgreen400 = 2131427554;
            
            // aapt resource value: 0x7f0d00e3
            public const int quantum_lightgreen50 = 2131427555;
            
            // aapt resource value: 0x7f0d00e4
            public const int quantum_lightgreen500 = 2131427556;
            
            // aapt resource value: 0x7f0d00e5
            public const int quantum_lightgreen600 = 2131427557;
            
            // aapt resource value: 0x7f0d00e6
            public const int quantum_lightgreen700 = 2131427558;
            
            // aapt resource value: 0x7f0d00e7
            public const int quantum_lightgreen800 = 2131427559;
            
            // aapt resource value: 0x7f0d00e8
            public const int quantum_lightgreen900 = 2131427560;
            
            // aapt resource value: 0x7f0d00e9
            public const int quantum_lightgreenA100 = 2131427561;
            
            // aapt resource value: 0x7f0d00ea
            public const int quantum_lightgreenA200 = 2131427562;
            
            // aapt resource value: 0x7f0d00eb
            public const int quantum_lightgreenA400 = 2131427563;
            
            // aapt resource value: 0x7f0d00ec
            public const int quantum_lightgreenA700 = 2131427564;
            
            // aapt resource value: 0x7f0d00ed
            public const int quantum_lime = 2131427565;
            
            // aapt resource value: 0x7f0d00ee
            public const int quantum_lime100 = 2131427566;
            
            // aapt resource value: 0x7f0d00ef
            public const int quantum_lime200 = 2131427567;
            
            // aapt resource value: 0x7f0d00f0
            public const int quantum_lime300 = 2131427568;
            
            // aapt resource value: 0x7f0d00f1
            public const int quantum_lime400 = 2131427569;
            
            // aapt resource value: 0x7f0d00f2
            public const int quantum_lime50 = 2131427570;
            
            // aapt resource value: 0x7f0d00f3
            public const int quantum_lime500 = 2131427571;
            
            // aapt resource value: 0x7f0d00f4
            public const int quantum_lime600 = 2131427572;
            
            // aapt resource value: 0x7f0d00f5
            public const int quantum_lime700 = 2131427573;
            
            // aapt resource value: 0x7f0d00f6
            public const int quantum_lime800 = 2131427574;
            
            // aapt resource value: 0x7f0d00f7
            public const int quantum_lime900 = 2131427575;
            
            // aapt resource value: 0x7f0d00f8
            public const int quantum_limeA100 = 2131427576;
            
            // aapt resource value: 0x7f0d00f9
            public const int quantum_limeA200 = 2131427577;
            
            // aapt resource value: 0x7f0d00fa
            public const int quantum_limeA400 = 2131427578;
            
            // aapt resource value: 0x7f0d00fb
            public const int quantum_limeA700 = 2131427579;
            
            // aapt resource value: 0x7f0d00fc
            public const int quantum_orange = 2131427580;
            
            // aapt resource value: 0x7f0d00fd
            public const int quantum_orange100 = 2131427581;
            
            // aapt resource value: 0x7f0d00fe
            public const int quantum_orange200 = 2131427582;
            
            // aapt resource value: 0x7f0d00ff
            public const int quantum_orange300 = 2131427583;
            
            // aapt resource value: 0x7f0d0100
            public const int quantum_orange400 = 2131427584;
            
            // aapt resource value: 0x7f0d0101
            public const int quantum_orange50 = 2131427585;
            
            // aapt resource value: 0x7f0d0102
            public const int quantum_orange500 = 2131427586;
            
            // aapt resource value: 0x7f0d0103
            public const int quantum_orange600 = 2131427587;
            
            // aapt resource value: 0x7f0d0104
            public const int quantum_orange700 = 2131427588;
            
            // aapt resource value: 0x7f0d0105
            public const int quantum_orange800 = 2131427589;
            
            // aapt resource value: 0x7f0d0106
            public const int quantum_orange900 = 2131427590;
            
            // aapt resource value: 0x7f0d0107
            public const int quantum_orangeA100 = 2131427591;
            
            // aapt resource value: 0x7f0d0108
            public const int quantum_orangeA200 = 2131427592;
            
            // aapt resource value: 0x7f0d0109
            public const int quantum_orangeA400 = 2131427593;
            
            // aapt resource value: 0x7f0d010a
            public const int quantum_orangeA700 = 2131427594;
            
            // aapt resource value: 0x7f0d010b
            public const int quantum_pink = 2131427595;
            
            // aapt resource value: 0x7f0d010c
            public const int quantum_pink100 = 2131427596;
            
            // aapt resource value: 0x7f0d010d
            public const int quantum_pink200 = 2131427597;
            
            // aapt resource value: 0x7f0d010e
            public const int quantum_pink300 = 2131427598;
            
            // aapt resource value: 0x7f0d010f
            public const int quantum_pink400 = 2131427599;
            
            // aapt resource value: 0x7f0d0110
            public const int quantum_pink50 = 2131427600;
            
            // aapt resource value: 0x7f0d0111
            public const int quantum_pink500 = 2131427601;
            
            // aapt resource value: 0x7f0d0112
            public const int quantum_pink600 = 2131427602;
            
            // aapt resource value: 0x7f0d0113
            public const int quantum_pink700 = 2131427603;
            
            // aapt resource value: 0x7f0d0114
            public const int quantum_pink800 = 2131427604;
            
            // aapt resource value: 0x7f0d0115
            public const int quantum_pink900 = 2131427605;
            
            // aapt resource value: 0x7f0d0116
            public const int quantum_pinkA100 = 2131427606;
            
            // aapt resource value: 0x7f0d0117
            public const int quantum_pinkA200 = 2131427607;
            
            // aapt resource value: 0x7f0d0118
            public const int quantum_pinkA400 = 2131427608;
            
            // aapt resource value: 0x7f0d0119
            public const int quantum_pinkA700 = 2131427609;
            
            // aapt resource value: 0x7f0d011a
            public const int quantum_purple = 2131427610;
            
            // aapt resource value: 0x7f0d011b
            public const int quantum_purple100 = 2131427611;
            
            // aapt resource value: 0x7f0d011c
            public const int quantum_purple200 = 2131427612;
            
            // aapt resource value: 0x7f0d011d
            public const int quantum_purple300 = 2131427613;
            
            // aapt resource value: 0x7f0d011e
            public const int quantum_purple400 = 2131427614;
            
            // aapt resource value: 0x7f0d011f
            public const int quantum_purple50 = 2131427615;
            
            // aapt resource value: 0x7f0d0120
            public const int quantum_purple500 = 2131427616;
            
            // aapt resource value: 0x7f0d0121
            public const int quantum_purple600 = 2131427617;
            
            // aapt resource value: 0x7f0d0122
            public const int quantum_purple700 = 2131427618;
            
            // aapt resource value: 0x7f0d0123
            public const int quantum_purple800 = 2131427619;
            
            // aapt resource value: 0x7f0d0124
            public const int quantum_purple900 = 2131427620;
            
            // aapt resource value: 0x7f0d0125
            public const int quantum_purpleA100 = 2131427621;
            
            // aapt resource value: 0x7f0d0126
            public const int quantum_purpleA200 = 2131427622;
            
            // aapt resource value: 0x7f0d0127
            public const int quantum_purpleA400 = 2131427623;
            
            // aapt resource value: 0x7f0d0128
            public const int quantum_purpleA700 = 2131427624;
            
            // aapt resource value: 0x7f0d0129
            public const int quantum_teal = 2131427625;
            
            // aapt resource value: 0x7f0d012a
            public const int quantum_teal100 = 2131427626;
            
            // aapt resource value: 0x7f0d012b
            public const int quantum_teal200 = 2131427627;
            
            // aapt resource value: 0x7f0d012c
            public const int quantum_teal300 = 2131427628;
            
            // aapt resource value: 0x7f0d012d
            public const int quantum_teal400 = 2131427629;
            
            // aapt resource value: 0x7f0d012e
            public const int quantum_teal50 = 2131427630;
            
            // aapt resource value: 0x7f0d012f
            public const int quantum_teal500 = 2131427631;
            
            // aapt resource value: 0x7f0d0130
            public const int quantum_teal600 = 2131427632;
            
            // aapt resource value: 0x7f0d0131
            public const int quantum_teal700 = 2131427633;
            
            // aapt resource value: 0x7f0d0132
            public const int quantum_teal800 = 2131427634;
            
            // aapt resource value: 0x7f0d0133
            public const int quantum_teal900 = 2131427635;
            
            // aapt resource value: 0x7f0d0134
            public const int quantum_tealA100 = 2131427636;
            
            // aapt resource value: 0x7f0d0135
            public const int quantum_tealA200 = 2131427637;
            
            // aapt resource value: 0x7f0d0136
            public const int quantum_tealA400 = 2131427638;
            
            // aapt resource value: 0x7f0d0137
            public const int quantum_tealA700 = 2131427639;
            
            // aapt resource value: 0x7f0d0138
            public const int quantum_vanillablue100 = 2131427640;
            
            // aapt resource value: 0x7f0d0139
            public const int quantum_vanillablue200 = 2131427641;
            
            // aapt resource value: 0x7f0d013a
            public const int quantum_vanillablue300 = 2131427642;
            
            // aapt resource value: 0x7f0d013b
            public const int quantum_vanillablue400 = 2131427643;
            
            // aapt resource value: 0x7f0d013c
            public const int quantum_vanillablue50 = 2131427644;
            
            // aapt resource value: 0x7f0d013d
            public const int quantum_vanillablue500 = 2131427645;
            
            // aapt resource value: 0x7f0d013e
            public const int quantum_vanillablue600 = 2131427646;
            
            // aapt resource value: 0x7f0d013f
            public const int quantum_vanillablue700 = 2131427647;
            
            // aapt resource value: 0x7f0d0140
            public const int quantum_vanillablue800 = 2131427648;
            
            // aapt resource value: 0x7f0d0141
            public const int quantum_vanillablue900 = 2131427649;
            
            // aapt resource value: 0x7f0d0142
            public const int quantum_vanillablueA100 = 2131427650;
            
            // aapt resource value: 0x7f0d0143
            public const int quantum_vanillablueA200 = 2131427651;
            
            // aapt resource value: 0x7f0d0144
            public const int quantum_vanillablueA400 = 2131427652;
            
            // aapt resource value: 0x7f0d0145
            public const int quantum_vanillablueA700 = 2131427653;
            
            // aapt resource value: 0x7f0d0146
            public const int quantum_vanillagreen100 = 2131427654;
            
            // aapt resource value: 0x7f0d0147
            public const int quantum_vanillagreen200 = 2131427655;
            
            // aapt resource value: 0x7f0d0148
            public const int quantum_vanillagreen300 = 2131427656;
            
            // aapt resource value: 0x7f0d0149
            public const int quantum_vanillagreen400 = 2131427657;
            
            // aapt resource value: 0x7f0d014a
            public const int quantum_vanillagreen50 = 2131427658;
            
            // aapt resource value: 0x7f0d014b
            public const int quantum_vanillagreen500 = 2131427659;
            
            // aapt resource value: 0x7f0d014c
            public const int quantum_vanillagreen600 = 2131427660;
            
            // aapt resource value: 0x7f0d014d
            public const int quantum_vanillagreen700 = 2131427661;
            
            // aapt resource value: 0x7f0d014e
            public const int quantum_vanillagreen800 = 2131427662;
            
            // aapt resource value: 0x7f0d014f
            public const int quantum_vanillagreen900 = 2131427663;
            
            // aapt resource value: 0x7f0d0150
            public const int quantum_vanillagreenA100 = 2131427664;
            
            // aapt resource value: 0x7f0d0151
            public const int quantum_vanillagreenA200 = 2131427665;
            
            // aapt resource value: 0x7f0d0152
            public const int quantum_vanillagreenA400 = 2131427666;
            
            // aapt resource value: 0x7f0d0153
            public const int quantum_vanillagreenA700 = 2131427667;
            
            // aapt resource value: 0x7f0d0154
            public const int quantum_vanillared100 = 2131427668;
            
            // aapt resource value: 0x7f0d0155
            public const int quantum_vanillared200 = 2131427669;
            
            // aapt resource value: 0x7f0d0156
            public const int quantum_vanillared300 = 2131427670;
            
            // aapt resource value: 0x7f0d0157
            public const int quantum_vanillared400 = 2131427671;
            
            // aapt resource value: 0x7f0d0158
            public const int quantum_vanillared50 = 2131427672;
            
            // aapt resource value: 0x7f0d0159
            public const int quantum_vanillared500 = 2131427673;
            
            // aapt resource value: 0x7f0d015a
            public const int quantum_vanillared600 = 2131427674;
            
            // aapt resource value: 0x7f0d015b
            public const int quantum_vanillared700 = 2131427675;
            
            // aapt resource value: 0x7f0d015c
            public const int quantum_vanillared800 = 2131427676;
            
            // aapt resource value: 0x7f0d015d
            public const int quantum_vanillared900 = 2131427677;
            
            // aapt resource value: 0x7f0d015e
            public const int quantum_vanillaredA100 = 2131427678;
            
            // aapt resource value: 0x7f0d015f
            public const int quantum_vanillaredA200 = 2131427679;
            
            // aapt resource value: 0x7f0d0160
            public const int quantum_vanillaredA400 = 2131427680;
            
            // aapt resource value: 0x7f0d0161
            public const int quantum_vanillaredA700 = 2131427681;
            
            // aapt resource value: 0x7f0d0162
            public const int quantum_white_100 = 2131427682;
            
            // aapt resource value: 0x7f0d0163
            public const int quantum_white_divider = 2131427683;
            
            // aapt resource value: 0x7f0d0164
            public const int quantum_white_hint_text = 2131427684;
            
            // aapt resource value: 0x7f0d0165
            public const int quantum_white_secondary_text = 2131427685;
            
            // aapt resource value: 0x7f0d0166
            public const int quantum_white_text = 2131427686;
            
            // aapt resource value: 0x7f0d0167
            public const int quantum_yellow = 2131427687;
            
            // aapt resource value: 0x7f0d0168
            public const int quantum_yellow100 = 2131427688;
            
            // aapt resource value: 0x7f0d0169
            public const int quantum_yellow200 = 2131427689;
            
            // aapt resource value: 0x7f0d016a
            public const int quantum_yellow300 = 2131427690;
            
            // aapt resource value: 0x7f0d016b
            public const int quantum_yellow400 = 2131427691;
            
            // aapt resource value: 0x7f0d016c
            public const int quantum_yellow50 = 2131427692;
            
            // aapt resource value: 0x7f0d016d
            public const int quantum_yellow500 = 2131427693;
            
            // aapt resource value: 0x7f0d016e
            public const int quantum_yellow600 = 2131427694;
            
            // aapt resource value: 0x7f0d016f
            public const int quantum_yellow700 = 2131427695;
            
            // aapt resource value: 0x7f0d0170
            public const int quantum_yellow800 = 2131427696;
            
            // aapt resource value: 0x7f0d0171
            public const int quantum_yellow900 = 2131427697;
            
            // aapt resource value: 0x7f0d0172
            public const int quantum_yellowA100 = 2131427698;
            
            // aapt resource value: 0x7f0d0173
            public const int quantum_yellowA200 = 2131427699;
            
            // aapt resource value: 0x7f0d0174
            public const int quantum_yellowA400 = 2131427700;
            
            // aapt resource value: 0x7f0d0175
            public const int quantum_yellowA700 = 2131427701;
            
            // aapt resource value: 0x7f0d01ba
            public const int ripple_material_dark = 2131427770;
            
            // aapt resource value: 0x7f0d01bb
            public const int ripple_material_light = 2131427771;
            
            // aapt resource value: 0x7f0d0219
            public const int salmon = 2131427865;
            
            // aapt resource value: 0x7f0d01bc
            public const int secondary_text_default_material_dark = 2131427772;
            
            // aapt resource value: 0x7f0d01bd
            public const int secondary_text_default_material_light = 2131427773;
            
            // aapt resource value: 0x7f0d01be
            public const int secondary_text_disabled_material_dark = 2131427774;
            
            // aapt resource value: 0x7f0d01bf
            public const int secondary_text_disabled_material_light = 2131427775;
            
            // aapt resource value: 0x7f0d0202
            public const int silver = 2131427842;
            
            // aapt resource value: 0x7f0d0218
            public const int subscription_highlight = 2131427864;
            
            // aapt resource value: 0x7f0d01c0
            public const int switch_thumb_disabled_material_dark = 2131427776;
            
            // aapt resource value: 0x7f0d01c1
            public const int switch_thumb_disabled_material_light = 2131427777;
            
            // aapt resource value: 0x7f0d0247
            public const int switch_thumb_material_dark = 2131427911;
            
            // aapt resource value: 0x7f0d0248
            public const int switch_thumb_material_light = 2131427912;
            
            // aapt resource value: 0x7f0d01c2
            public const int switch_thumb_normal_material_dark = 2131427778;
            
            // aapt resource value: 0x7f0d01c3
            public const int switch_thumb_normal_material_light = 2131427779;
            
            // aapt resource value: 0x7f0d0249
            public const int textbtn_color_statelist = 2131427913;
            
            // aapt resource value: 0x7f0d01fd
            public const int tomato = 2131427837;
            
            // aapt resource value: 0x7f0d01c4
            public const int tooltip_background_dark = 2131427780;
            
            // aapt resource value: 0x7f0d01c5
            public const int tooltip_background_light = 2131427781;
            
            // aapt resource value: 0x7f0d0211
            public const int transparent = 2131427857;
            
            // aapt resource value: 0x7f0d01e0
            public const int vpi__background_holo_dark = 2131427808;
            
            // aapt resource value: 0x7f0d01e1
            public const int vpi__background_holo_light = 2131427809;
            
            // aapt resource value: 0x7f0d01e4
            public const int vpi__bright_foreground_disabled_holo_dark = 2131427812;
            
            // aapt resource value: 0x7f0d01e5
            public const int vpi__bright_foreground_disabled_holo_light = 2131427813;
            
            // aapt resource value: 0x7f0d01e2
            public const int vpi__bright_foreground_holo_dark = 2131427810;
            
            // aapt resource value: 0x7f0d01e3
            public const int vpi__bright_foreground_holo_light = 2131427811;
            
            // aapt resource value: 0x7f0d01e6
            public const int vpi__bright_foreground_inverse_holo_dark = 2131427814;
            
            // aapt resource value: 0x7f0d01e7
            public const int vpi__bright_foreground_inverse_holo_light = 2131427815;
            
            // aapt resource value: 0x7f0d024a
            public const int vpi__dark_theme = 2131427914;
            
            // aapt resource value: 0x7f0d024b
            public const int vpi__light_theme = 2131427915;
            
            // aapt resource value: 0x7f0d01fb
            public const int white = 2131427835;
            
            // aapt resource value: 0x7f0d0205
            public const int white_30 = 2131427845;
            
            // aapt resource value: 0x7f0d0207
            public const int white_30_on_black = 2131427847;
            
            // aapt resource value: 0x7f0d0206
            public const int white_30_two = 2131427846;
            
            // aapt resource value: 0x7f0d0208
            public const int white_40 = 2131427848;
            
            // aapt resource value: 0x7f0d0200
            public const int white_90 = 2131427840;
            
            // aapt resource value: 0x7f0d0210
            public const int white_three = 2131427856;
            
            // aapt resource value: 0x7f0d0203
            public const int white_two = 2131427843;
            
            // aapt resource value: 0x7f0d0204
            public const int white_two_50 = 2131427844;
            
            // aapt resource value: 0x7f0d024c
            public const int white_two_statelist = 2131427916;
            
            // aapt resource value: 0x7f0b024d
            public const int LineDarkColor = 2131427917;
            
            // aapt resource value: 0x7f0b024e
            public const int ListDivider = 2131427918;
            
            // aapt resource value: 0x7f0b024f
            public const int Primary = 2131427919;
            
            // aapt resource value: 0x7f0b0250
            public const int ZalvidorSalmon = 2131427920;
            
            // aapt resource value: 0x7f0b0251
            public const int background_list_divider = 2131427921;
            
            // aapt resource value: 0x7f0b0252
            public const int blue = 2131427922;
            
            // aapt resource value: 0x7f0b0253
            public const int grey_fading = 2131427923;
            
            // aapt resource value: 0x7f0b0254
            public const int medium_blue = 2131427924;
            
            // aapt resource value: 0x7f0b0255
            public const int primary = 2131427925;
            
            // aapt resource value: 0x7f0b0256
            public const int red = 2131427926;
            
            // aapt resource value: 0x7f0b0257
            public const int settings_item_color = 2131427927;
            
            // aapt resource value: 0x7f0b0258
            public const int tex_dark_gray = 2131427928;
            
            // aapt resource value: 0x7f0b0259
            public const int mood_bored = 2131427929;
            
            // aapt resource value: 0x7f0b025a
            public const int mood_happy = 2131427930;
            
            // aapt resource value: 0x7f0b025b
            public const int mood_hungry = 2131427931;
            
            // aapt resource value: 0x7f0b025c
            public const int mood_in_love = 2131427932;
            
            // aapt resource value: 0x7f0b025d
            public const int mood_party = 2131427933;
            
            // aapt resource value: 0x7f0b025e
            public const int mood_relaxed = 2131427934;
            
            // aapt resource value: 0x7f0b025f
            public const int mood_sporty = 2131427935;
            
            // aapt resource value: 0x7f0b0260
            public const int mood_tired = 2131427936;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
    }
}
#pragma warning restore 1591
