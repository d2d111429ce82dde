#pragma warning disable 1591

namespace Zalvidor.Droid {
	
	
	/// <summary>AUTO-GENERATED Resource class. Do not change.</summary>
	public partial class Resource {
		
		public class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
			
			public const int ALT = 2131689554;
			
			public const int CTRL = 2131689555;
			
			public const int FUNCTION = 2131689556;
			
			public const int META = 2131689557;
			
			public const int SHIFT = 2131689558;
			
			public const int SYM = 2131689559;
			
			public const int action0 = 2131689833;
			
			public const int action_bar = 2131689638;
			
			public const int action_bar_activity_content = 2131689473;
			
			public const int action_bar_container = 2131689637;
			
			public const int action_bar_root = 2131689633;
			
			public const int action_bar_spinner = 2131689474;
			
			public const int action_bar_subtitle = 2131689603;
			
			public const int action_bar_title = 2131689602;
			
			public const int action_container = 2131689830;
			
			public const int action_context_bar = 2131689639;
			
			public const int action_divider = 2131689837;
			
			public const int action_image = 2131689831;
			
			public const int action_menu_divider = 2131689475;
			
			public const int action_menu_presenter = 2131689476;
			
			public const int action_mode_bar = 2131689635;
			
			public const int action_mode_bar_stub = 2131689634;
			
			public const int action_mode_close_button = 2131689604;
			
			public const int action_text = 2131689832;
			
			public const int actions = 2131689846;
			
			public const int activity_chooser_view_content = 2131689605;
			
			public const int add = 2131689543;
			
			public const int address = 2131689866;
			
			public const int adjust_height = 2131689516;
			
			public const int adjust_width = 2131689517;
			
			public const int album_name = 2131689769;
			
			public const int album_photo_amount = 2131689770;
			
			public const int album_text_container = 2131689768;
			
			public const int alertTitle = 2131689624;
			
			public const int all = 2131689591;
			
			public const int always = 2131689560;
			
			public const int appbar_layout = 2131689678;
			
			public const int @async = 2131689592;
			
			public const int auto = 2131689521;
			
			public const int background = 2131689684;
			
			public const int background1 = 2131689980;
			
			public const int background2 = 2131689981;
			
			public const int background_image = 2131689811;
			
			public const int beginning = 2131689551;
			
			public const int blocking = 2131689593;
			
			public const int bottom = 2131689529;
			
			public const int box_count = 2131689527;
			
			public const int browser_actions_header_text = 2131689656;
			
			public const int browser_actions_menu_item_icon = 2131689658;
			
			public const int browser_actions_menu_item_text = 2131689659;
			
			public const int browser_actions_menu_items = 2131689657;
			
			public const int browser_actions_menu_view = 2131689655;
			
			public const int btn_add_picture = 2131689900;
			
			public const int btn_back_to_timeline = 2131689809;
			
			public const int btn_chat = 2131689737;
			
			public const int btn_chat_text = 2131689808;
			
			public const int btn_checkin = 2131689691;
			
			public const int btn_checkin_text = 2131689692;
			
			public const int btn_delete_picture = 2131689899;
			
			public const int btn_drag_item = 2131689897;
			
			public const int btn_edit_profile_photos = 2131690023;
			
			public const int btn_edit_profile_text = 2131690025;
			
			public const int btn_like = 2131689734;
			
			public const int btn_more_moods = 2131689695;
			
			public const int btn_ok = 2131689774;
			
			public const int btn_ok_text = 2131689775;
			
			public const int btn_reject = 2131689733;
			
			public const int btn_remove_checkin = 2131689718;
			
			public const int btn_remove_selected_mood = 2131689699;
			
			public const int btn_report = 2131689905;
			
			public const int btn_report_text = 2131689906;
			
			public const int btn_save = 2131689996;
			
			public const int btn_save_text = 2131689997;
			
			public const int btn_send = 2131689666;
			
			public const int btn_superlike = 2131689735;
			
			public const int btn_take_photo = 2131689702;
			
			public const int btn_timeline_header_right = 2131690006;
			
			public const int button = 2131689528;
			
			public const int buttonPanel = 2131689611;
			
			public const int button_add_response = 2131689789;
			
			public const int button_attachment = 2131689784;
			
			public const int button_container = 2131689857;
			
			public const int button_divider = 2131689731;
			
			public const int button_login = 2131689794;
			
			public const int button_refresh = 2131689790;
			
			public const int button_send = 2131689785;
			
			public const int button_update = 2131689798;
			
			public const int buttons_container = 2131689816;
			
			public const int cancel_action = 2131689834;
			
			public const int cancel_button = 2131689748;
			
			public const int carousel_container = 2131689978;
			
			public const int center = 2131689532;
			
			public const int center_horizontal = 2131689574;
			
			public const int center_vertical = 2131689575;
			
			public const int chat_button_container = 2131689736;
			
			public const int chat_input = 2131689665;
			
			public const int chat_input_container = 2131689664;
			
			public const int chats_empty_image = 2131689677;
			
			public const int chats_empty_message = 2131689676;
			
			public const int chats_empty_title = 2131689675;
			
			public const int checkbox = 2131689631;
			
			public const int checkin_bubble_tip = 2131690027;
			
			public const int checkin_date = 2131689712;
			
			public const int checkin_event_date = 2131689725;
			
			public const int checkin_icon = 2131689726;
			
			public const int checkin_image = 2131689716;
			
			public const int checkin_image_container = 2131689715;
			
			public const int checkin_is_common_tag = 2131689728;
			
			public const int checkin_map_image = 2131689730;
			
			public const int checkin_map_image_container = 2131689729;
			
			public const int checkin_message = 2131689714;
			
			public const int checkin_mood = 2131689713;
			
			public const int checkin_place = 2131689711;
			
			public const int checkin_suggestion_text = 2131689738;
			
			public const int checkin_time_place_view = 2131689724;
			
			public const int checkin_time_tag = 2131689727;
			
			public const int checkins_title_label = 2131689894;
			
			public const int chronometer = 2131689842;
			
			public const int clip_horizontal = 2131689588;
			
			public const int clip_vertical = 2131689589;
			
			public const int close_button = 2131689705;
			
			public const int collapseActionView = 2131689561;
			
			public const int com_facebook_device_auth_instructions = 2131689747;
			
			public const int com_facebook_fragment_container = 2131689744;
			
			public const int com_facebook_login_fragment_progress_bar = 2131689749;
			
			public const int com_facebook_smart_instructions_0 = 2131689750;
			
			public const int com_facebook_smart_instructions_or = 2131689751;
			
			public const int common_interests_label = 2131689893;
			
			public const int common_interests_title_label = 2131689892;
			
			public const int composed_image = 2131689852;
			
			public const int confirmation_code = 2131689745;
			
			public const int container = 2131689756;
			
			public const int content = 2131689627;
			
			public const int contentPanel = 2131689614;
			
			public const int content_and_progress_container = 2131689674;
			
			public const int coordinator = 2131689757;
			
			public const int cost = 2131689988;
			
			public const int cover_photo = 2131689767;
			
			public const int custom = 2131689621;
			
			public const int customPanel = 2131689620;
			
			public const int customize_profile_photos_title = 2131690024;
			
			public const int customize_profile_text_title = 2131690026;
			
			public const int dark = 2131689522;
			
			public const int decor_content_parent = 2131689636;
			
			public const int default_activity_button = 2131689608;
			
			public const int description = 2131689856;
			
			public const int design_bottom_sheet = 2131689759;
			
			public const int design_menu_item_action_area = 2131689764;
			
			public const int design_menu_item_action_area_stub = 2131689763;
			
			public const int design_menu_item_text = 2131689762;
			
			public const int design_navigation_view = 2131689761;
			
			public const int disableHome = 2131689537;
			
			public const int divider = 2131689771;
			
			public const int dotted_line = 2131689812;
			
			public const int dropshadow = 2131689904;
			
			public const int edit_query = 2131689640;
			
			public const int editbox_top_space = 2131689993;
			
			public const int emoticon = 2131689826;
			
			public const int end = 2131689552;
			
			public const int end_padder = 2131689848;
			
			public const int enterAlways = 2131689565;
			
			public const int enterAlwaysCollapsed = 2131689566;
			
			public const int event_image = 2131689685;
			
			public const int event_image_border = 2131689686;
			
			public const int exitUntilCollapsed = 2131689567;
			
			public const int expand_activities_button = 2131689606;
			
			public const int expanded_menu = 2131689630;
			
			public const int explain_match = 2131689807;
			
			public const int explain_permission = 2131689822;
			
			public const int extra_content_container = 2131689741;
			
			public const int facebook_album_list_item = 2131689766;
			
			public const int facebook_button_logo = 2131689819;
			
			public const int facebook_button_text = 2131689820;
			
			public const int fill = 2131689585;
			
			public const int fill_horizontal = 2131689590;
			
			public const int fill_vertical = 2131689576;
			
			public const int filled = 2131689586;
			
			public const int @fixed = 2131689583;
			
			public const int forever = 2131689594;
			
			public const int fragment_container = 2131689654;
			
			public const int fragment_root = 2131689660;
			
			public const int ghost_view = 2131689482;
			
			public const int glide_custom_view_target_tag = 2131689508;
			
			public const int group_divider = 2131689626;
			
			public const int header_image_bottom_items = 2131689887;
			
			public const int header_image_relativelayout = 2131689885;
			
			public const int height = 2131689600;
			
			public const int home = 2131689477;
			
			public const int homeAsUp = 2131689538;
			
			public const int horizontal = 2131689596;
			
			public const int horizontal_divider = 2131689719;
			
			public const int hybrid = 2131689511;
			
			public const int iaFontsExtraData = 2131689509;
			
			public const int icon = 2131689610;
			
			public const int icon_group = 2131689847;
			
			public const int icon_only = 2131689518;
			
			public const int ifRoom = 2131689562;
			
			public const int image = 2131689607;
			
			public const int image_left = 2131689804;
			
			public const int image_right = 2131689805;
			
			public const int indicator = 2131689999;
			
			public const int info = 2131689843;
			
			public const int inline = 2131689530;
			
			public const int input_email = 2131689780;
			
			public const int input_message = 2131689782;
			
			public const int input_name = 2131689779;
			
			public const int input_password = 2131689793;
			
			public const int input_subject = 2131689781;
			
			public const int intro_container = 2131689813;
			
			public const int italic = 2131689595;
			
			public const int item_root = 2131689667;
			
			public const int item_touch_helper_previous_elevation = 2131689472;
			
			public const int item_view = 2131689721;
			
			public const int its_a_match = 2131689806;
			
			public const int job_age_text = 2131689889;
			
			public const int label_author = 2131689800;
			
			public const int label_date = 2131689801;
			
			public const int label_last_updated = 2131689787;
			
			public const int label_message = 2131689776;
			
			public const int label_text = 2131689802;
			
			public const int label_title = 2131689796;
			
			public const int label_version = 2131689797;
			
			public const int labeled = 2131689571;
			
			public const int largeLabel = 2131689755;
			
			public const int last_message = 2131689673;
			
			public const int left = 2131689533;
			
			public const int light = 2131689523;
			
			public const int line1 = 2131689500;
			
			public const int line3 = 2131689501;
			
			public const int line_container = 2131689709;
			
			public const int listMode = 2131689535;
			
			public const int list_attachments = 2131689803;
			
			public const int list_feedback_messages = 2131689791;
			
			public const int list_item = 2131689609;
			
			public const int login_facebook_button = 2131689817;
			
			public const int login_intro_circle = 2131689814;
			
			public const int login_intro_text = 2131689815;
			
			public const int login_no_facebook_posts = 2131689818;
			
			public const int login_root_view = 2131689810;
			
			public const int login_terms_conditions_button = 2131689821;
			
			public const int main_content = 2131689683;
			
			public const int map_container = 2131689912;
			
			public const int marker1 = 2131689853;
			
			public const int marker2 = 2131689854;
			
			public const int marker3 = 2131689855;
			
			public const int masked = 2131690029;
			
			public const int masked_image = 2131689851;
			
			public const int media_actions = 2131689836;
			
			public const int menu_item_action_done = 2131690033;
			
			public const int menu_item_cancel_like = 2131690034;
			
			public const int menu_item_cancel_match = 2131690030;
			
			public const int menu_item_report = 2131690031;
			
			public const int menu_view_profile = 2131690032;
			
			public const int message = 2131689653;
			
			public const int message_input = 2131689700;
			
			public const int message_time = 2131689680;
			
			public const int messenger_send_button = 2131689825;
			
			public const int middle = 2131689553;
			
			public const int mini = 2131689580;
			
			public const int mood_icon = 2131689828;
			
			public const int mood_list_item = 2131689827;
			
			public const int mood_quick_list = 2131689693;
			
			public const int mood_smileys_container = 2131689694;
			
			public const int mood_text = 2131689829;
			
			public const int mtrl_child_content_container = 2131689492;
			
			public const int mtrl_internal_children_alpha_tag = 2131689493;
			
			public const int multiply = 2131689544;
			
			public const int name = 2131689689;
			
			public const int navigation_header_container = 2131689760;
			
			public const int never = 2131689563;
			
			public const int none = 2131689512;
			
			public const int normal = 2131689513;
			
			public const int notification_background = 2131689845;
			
			public const int notification_main_column = 2131689839;
			
			public const int notification_main_column_container = 2131689838;
			
			public const int onboarding_viewpager = 2131689849;
			
			public const int onboarding_viewpager_indicator = 2131689850;
			
			public const int open_graph = 2131689524;
			
			public const int outline = 2131689587;
			
			public const int padding_view = 2131689720;
			
			public const int page = 2131689525;
			
			public const int pager = 2131689998;
			
			public const int parallax = 2131689578;
			
			public const int parentPanel = 2131689613;
			
			public const int parent_matrix = 2131689483;
			
			public const int photo = 2131689704;
			
			public const int photo_bottom_shadow = 2131689888;
			
			public const int photo_button_container = 2131689701;
			
			public const int photo_indicator_container = 2131689890;
			
			public const int photo_pager = 2131689886;
			
			public const int photo_progress = 2131689703;
			
			public const int picture = 2131689773;
			
			public const int picture_wrapper = 2131689772;
			
			public const int pin = 2131689579;
			
			public const int place_autocomplete_clear_button = 2131689860;
			
			public const int place_autocomplete_powered_by_google = 2131689862;
			
			public const int place_autocomplete_prediction_primary_text = 2131689864;
			
			public const int place_autocomplete_prediction_secondary_text = 2131689865;
			
			public const int place_autocomplete_progress = 2131689863;
			
			public const int place_autocomplete_search_button = 2131689858;
			
			public const int place_autocomplete_search_input = 2131689859;
			
			public const int place_autocomplete_separator = 2131689861;
			
			public const int place_description = 2131689690;
			
			public const int place_image = 2131689687;
			
			public const int place_image_border = 2131689688;
			
			public const int place_list_item = 2131689752;
			
			public const int place_thumbnail = 2131689710;
			
			public const int places_autocomplete_action_bar = 2131689878;
			
			public const int places_autocomplete_back_button = 2131689883;
			
			public const int places_autocomplete_clear_button = 2131689872;
			
			public const int places_autocomplete_edit_text = 2131689884;
			
			public const int places_autocomplete_error = 2131689880;
			
			public const int places_autocomplete_error_message = 2131689867;
			
			public const int places_autocomplete_error_progress = 2131689869;
			
			public const int places_autocomplete_list = 2131689879;
			
			public const int places_autocomplete_overlay_content = 2131689882;
			
			public const int places_autocomplete_overlay_root = 2131689881;
			
			public const int places_autocomplete_powered_by_google = 2131689875;
			
			public const int places_autocomplete_prediction_primary_text = 2131689876;
			
			public const int places_autocomplete_prediction_secondary_text = 2131689877;
			
			public const int places_autocomplete_progress = 2131689874;
			
			public const int places_autocomplete_search_button = 2131689870;
			
			public const int places_autocomplete_search_input = 2131689871;
			
			public const int places_autocomplete_separator = 2131689873;
			
			public const int places_autocomplete_try_again = 2131689868;
			
			public const int profile_age_job = 2131689723;
			
			public const int profile_edit_title = 2131690022;
			
			public const int profile_image = 2131689669;
			
			public const int profile_image_button = 2131689679;
			
			public const int profile_image_container = 2131689668;
			
			public const int profile_image_wrapper = 2131689722;
			
			public const int profile_info_text = 2131689891;
			
			public const int profile_name = 2131689672;
			
			public const int profile_picture = 2131689898;
			
			public const int profile_picture_list_item = 2131689896;
			
			public const int profile_progress_message = 2131689903;
			
			public const int profile_progress_star_container = 2131689902;
			
			public const int profile_progress_title = 2131689901;
			
			public const int progress_bar = 2131689746;
			
			public const int progress_circular = 2131689478;
			
			public const int progress_horizontal = 2131689479;
			
			public const int progress_text = 2131689707;
			
			public const int radio = 2131689632;
			
			public const int rating_buttons_container = 2131689732;
			
			public const int recycler_view = 2131689663;
			
			public const int remove_checkin_container = 2131689717;
			
			public const int retry_button = 2131689708;
			
			public const int right = 2131689534;
			
			public const int right_icon = 2131689844;
			
			public const int right_side = 2131689840;
			
			public const int satellite = 2131689514;
			
			public const int save_image_matrix = 2131689484;
			
			public const int save_non_transition_alpha = 2131689485;
			
			public const int save_scale_type = 2131689486;
			
			public const int screen = 2131689545;
			
			public const int scroll = 2131689568;
			
			public const int scrollIndicatorDown = 2131689619;
			
			public const int scrollIndicatorUp = 2131689615;
			
			public const int scrollView = 2131689616;
			
			public const int scrollable = 2131689584;
			
			public const int search_badge = 2131689642;
			
			public const int search_bar = 2131689641;
			
			public const int search_button = 2131689643;
			
			public const int search_button_list_item = 2131689907;
			
			public const int search_close_btn = 2131689648;
			
			public const int search_edit_frame = 2131689644;
			
			public const int search_edit_text = 2131689910;
			
			public const int search_go_btn = 2131689650;
			
			public const int search_image = 2131689908;
			
			public const int search_mag_icon = 2131689645;
			
			public const int search_plate = 2131689646;
			
			public const int search_src_text = 2131689647;
			
			public const int search_text = 2131689909;
			
			public const int search_voice_btn = 2131689651;
			
			public const int select_dialog_listview = 2131689652;
			
			public const int selected = 2131689572;
			
			public const int selected_mood = 2131689696;
			
			public const int selected_mood_emoticon = 2131689697;
			
			public const int selected_mood_text = 2131689698;
			
			public const int settings_age_range_controls_container = 2131689926;
			
			public const int settings_age_range_controls_container_horizonal_center = 2131689927;
			
			public const int settings_button_age_range = 2131689930;
			
			public const int settings_check_subscription_feature_hero_filter = 2131689948;
			
			public const int settings_check_subscription_feature_liked_filter = 2131689953;
			
			public const int settings_check_subscription_feature_likes = 2131689943;
			
			public const int settings_check_subscription_feature_superlikes = 2131689938;
			
			public const int settings_empty_footer_subscription = 2131689958;
			
			public const int settings_footer_info = 2131689972;
			
			public const int settings_footer_logout = 2131689977;
			
			public const int settings_footer_looking_for = 2131689931;
			
			public const int settings_footer_privacy = 2131689963;
			
			public const int settings_footer_subscription = 2131689957;
			
			public const int settings_header_looking_for = 2131689913;
			
			public const int settings_header_privacy = 2131689959;
			
			public const int settings_header_subscription = 2131689932;
			
			public const int settings_label_age_range_after = 2131689925;
			
			public const int settings_label_age_range_before = 2131689921;
			
			public const int settings_label_age_range_between = 2131689923;
			
			public const int settings_label_age_range_nr1 = 2131689922;
			
			public const int settings_label_age_range_nr2 = 2131689924;
			
			public const int settings_label_check_in_delay = 2131689961;
			
			public const int settings_label_contact = 2131689969;
			
			public const int settings_label_delete_account = 2131689976;
			
			public const int settings_label_faq = 2131689971;
			
			public const int settings_label_logout = 2131689974;
			
			public const int settings_label_looking_for_men = 2131689915;
			
			public const int settings_label_looking_for_women = 2131689918;
			
			public const int settings_label_privacy_policy = 2131689967;
			
			public const int settings_label_subscription_feature_hero_filter_description = 2131689947;
			
			public const int settings_label_subscription_feature_hero_filter_title = 2131689946;
			
			public const int settings_label_subscription_feature_liked_filter_description = 2131689952;
			
			public const int settings_label_subscription_feature_liked_filter_title = 2131689951;
			
			public const int settings_label_subscription_feature_likes_description = 2131689942;
			
			public const int settings_label_subscription_feature_likes_title = 2131689941;
			
			public const int settings_label_subscription_feature_superlikes_description = 2131689937;
			
			public const int settings_label_subscription_feature_superlikes_title = 2131689936;
			
			public const int settings_label_subscription_start = 2131689956;
			
			public const int settings_label_subscriptions_inactive = 2131689934;
			
			public const int settings_label_terms_conditions = 2131689965;
			
			public const int settings_picker_max_age = 2131689929;
			
			public const int settings_picker_min_age = 2131689928;
			
			public const int settings_row_age_range = 2131689920;
			
			public const int settings_row_check_in_delay = 2131689960;
			
			public const int settings_row_contact = 2131689968;
			
			public const int settings_row_delete_account = 2131689975;
			
			public const int settings_row_faq = 2131689970;
			
			public const int settings_row_logout = 2131689973;
			
			public const int settings_row_looking_for_men = 2131689914;
			
			public const int settings_row_looking_for_women = 2131689917;
			
			public const int settings_row_privacy_policy = 2131689966;
			
			public const int settings_row_subscription_feature_hero_filter = 2131689945;
			
			public const int settings_row_subscription_feature_liked_filter = 2131689950;
			
			public const int settings_row_subscription_feature_likes = 2131689940;
			
			public const int settings_row_subscription_feature_superlikes = 2131689935;
			
			public const int settings_row_subscription_start = 2131689955;
			
			public const int settings_row_subscriptions_inactive = 2131689933;
			
			public const int settings_row_terms_conditions = 2131689964;
			
			public const int settings_switch_check_in_delay = 2131689962;
			
			public const int settings_switch_looking_for_men = 2131689916;
			
			public const int settings_switch_looking_for_women = 2131689919;
			
			public const int settings_switch_subscription_feature_hero_filter = 2131689949;
			
			public const int settings_switch_subscription_feature_liked_filter = 2131689954;
			
			public const int settings_switch_subscription_feature_likes = 2131689944;
			
			public const int settings_switch_subscription_feature_superlikes = 2131689939;
			
			public const int shortcut = 2131689628;
			
			public const int showCustom = 2131689539;
			
			public const int showHome = 2131689540;
			
			public const int showTitle = 2131689541;
			
			public const int smallLabel = 2131689754;
			
			public const int snackbar_action = 2131689494;
			
			public const int snackbar_text = 2131689495;
			
			public const int snap = 2131689569;
			
			public const int snapMargins = 2131689570;
			
			public const int space = 2131689740;
			
			public const int spacer = 2131689612;
			
			public const int speech_bubble = 2131689681;
			
			public const int split_action_bar = 2131689480;
			
			public const int src_atop = 2131689546;
			
			public const int src_in = 2131689547;
			
			public const int src_over = 2131689548;
			
			public const int standard = 2131689519;
			
			public const int start = 2131689577;
			
			public const int status_bar_latest_event_content = 2131689835;
			
			public const int status_label = 2131689911;
			
			public const int store_busy_label = 2131689979;
			
			public const int stretch = 2131689582;
			
			public const int submenuarrow = 2131689629;
			
			public const int submit_area = 2131689649;
			
			public const int subscription_carousel_button = 2131689743;
			
			public const int subscription_carousel_container = 2131689742;
			
			public const int subscription_product_description = 2131689986;
			
			public const int subscription_product_popular = 2131689987;
			
			public const int subscription_product_row = 2131689984;
			
			public const int subscription_product_title = 2131689985;
			
			public const int subtitle = 2131689753;
			
			public const int suggested_place_profile_image_container = 2131689989;
			
			public const int swipe_container = 2131689895;
			
			public const int tabLayoutListType = 2131689706;
			
			public const int tabMode = 2131689536;
			
			public const int tab_layout = 2131689824;
			
			public const int tagMoodId = 2131689510;
			
			public const int tag_transition_group = 2131689502;
			
			public const int tag_unhandled_key_event_manager = 2131689503;
			
			public const int tag_unhandled_key_listeners = 2131689504;
			
			public const int terrain = 2131689515;
			
			public const int text = 2131689505;
			
			public const int text2 = 2131689506;
			
			public const int textSpacerNoButtons = 2131689618;
			
			public const int textSpacerNoTitle = 2131689617;
			
			public const int textStart = 2131689581;
			
			public const int text_counter = 2131689995;
			
			public const int text_headline = 2131689792;
			
			public const int text_input = 2131689994;
			
			public const int text_input_header = 2131689990;
			
			public const int text_input_password_toggle = 2131689765;
			
			public const int text_input_title_image = 2131689992;
			
			public const int text_input_title_text = 2131689991;
			
			public const int textinput_counter = 2131689496;
			
			public const int textinput_error = 2131689497;
			
			public const int textinput_helper_text = 2131689498;
			
			public const int texts_container = 2131689671;
			
			public const int time = 2131689841;
			
			public const int timeline_filter = 2131690007;
			
			public const int timeline_filter_all = 2131690008;
			
			public const int timeline_filter_all_title = 2131690009;
			
			public const int timeline_filter_bubble_explanation = 2131690017;
			
			public const int timeline_filter_bubble_ok = 2131690018;
			
			public const int timeline_filter_bubble_tip = 2131690016;
			
			public const int timeline_filter_hero = 2131690010;
			
			public const int timeline_filter_hero_badge = 2131690012;
			
			public const int timeline_filter_hero_title = 2131690011;
			
			public const int timeline_filter_liked = 2131690013;
			
			public const int timeline_filter_liked_badge = 2131690015;
			
			public const int timeline_filter_liked_title = 2131690014;
			
			public const int timeline_footer_bottom = 2131690003;
			
			public const int timeline_footer_image = 2131690002;
			
			public const int timeline_footer_message = 2131690001;
			
			public const int timeline_footer_title = 2131690000;
			
			public const int timeline_header = 2131690004;
			
			public const int timeline_header_profile_name = 2131690005;
			
			public const int title = 2131689507;
			
			public const int titleDividerNoCustom = 2131689625;
			
			public const int title_template = 2131689623;
			
			public const int toolbar = 2131689661;
			
			public const int toolbar_title = 2131689662;
			
			public const int top = 2131689531;
			
			public const int topPanel = 2131689622;
			
			public const int touch_outside = 2131689758;
			
			public const int transaction_button = 2131690020;
			
			public const int transaction_button_label = 2131690021;
			
			public const int transaction_status_label = 2131690019;
			
			public const int transition_current_scene = 2131689487;
			
			public const int transition_layout_save = 2131689488;
			
			public const int transition_position = 2131689489;
			
			public const int transition_scene_layoutid_cache = 2131689490;
			
			public const int transition_transform = 2131689491;
			
			public const int triangle = 2131689598;
			
			public const int underline = 2131689599;
			
			public const int uniform = 2131689549;
			
			public const int unknown = 2131689526;
			
			public const int unlabeled = 2131689573;
			
			public const int unread_badge = 2131689670;
			
			public const int up = 2131689481;
			
			public const int useLogo = 2131689542;
			
			public const int vertical = 2131689597;
			
			public const int view_bottom_border = 2131689739;
			
			public const int view_header = 2131689795;
			
			public const int view_offset_helper = 2131689499;
			
			public const int view_pager = 2131689982;
			
			public const int view_pager_indicator = 2131689983;
			
			public const int view_profile_button = 2131689682;
			
			public const int viewpager = 2131689823;
			
			public const int visible = 2131690028;
			
			public const int web_update_details = 2131689799;
			
			public const int wide = 2131689520;
			
			public const int width = 2131689601;
			
			public const int withText = 2131689564;
			
			public const int wrap_content = 2131689550;
			
			public const int wrapper_attachments = 2131689783;
			
			public const int wrapper_feedback = 2131689778;
			
			public const int wrapper_feedback_scroll = 2131689777;
			
			public const int wrapper_messages = 2131689786;
			
			public const int wrapper_messages_buttons = 2131689788;
			
			// aapt resource value: 0x7f0f0233
			public const int Button = 2131690035;
			
			// aapt resource value: 0x7f0f0234
			public const int ButtonFilterAll = 2131690036;
			
			// aapt resource value: 0x7f0f0235
			public const int ButtonFilterHero = 2131690037;
			
			// aapt resource value: 0x7f0f0236
			public const int ButtonFilterLiked = 2131690038;
			
			// aapt resource value: 0x7f0f0237
			public const int ButtonOK = 2131690039;
			
			// aapt resource value: 0x7f0f0238
			public const int Button_Text = 2131690040;
			
			// aapt resource value: 0x7f0f0239
			public const int ConditionsIconArrow = 2131690041;
			
			// aapt resource value: 0x7f0f023a
			public const int ConditionsIconStar = 2131690042;
			
			// aapt resource value: 0x7f0f023b
			public const int CustomPlaceButton = 2131690043;
			
			// aapt resource value: 0x7f0f023c
			public const int CustomPlaceButtonLayout = 2131690044;
			
			// aapt resource value: 0x7f0f023d
			public const int CustomPlaceDescription = 2131690045;
			
			// aapt resource value: 0x7f0f023e
			public const int CustomPlaceName = 2131690046;
			
			// aapt resource value: 0x7f0f023f
			public const int EventIconArrow = 2131690047;
			
			// aapt resource value: 0x7f0f0240
			public const int EventIconStar = 2131690048;
			
			// aapt resource value: 0x7f0f0241
			public const int FragmentContainer = 2131690049;
			
			// aapt resource value: 0x7f0f0242
			public const int ImageView_Marker1 = 2131690050;
			
			// aapt resource value: 0x7f0f0243
			public const int ImageView_Marker2 = 2131690051;
			
			// aapt resource value: 0x7f0f0244
			public const int ImageView_Marker3 = 2131690052;
			
			// aapt resource value: 0x7f0f0245
			public const int ImageView_Profile = 2131690053;
			
			// aapt resource value: 0x7f0f0246
			public const int Indicator_Circles = 2131690054;
			
			// aapt resource value: 0x7f0f0247
			public const int TextViewAllFilterTitle = 2131690055;
			
			// aapt resource value: 0x7f0f0248
			public const int TextViewBubbleTip = 2131690056;
			
			// aapt resource value: 0x7f0f0249
			public const int TextViewHeroFilterBadge = 2131690057;
			
			// aapt resource value: 0x7f0f024a
			public const int TextViewHeroFilterTitle = 2131690058;
			
			// aapt resource value: 0x7f0f024b
			public const int TextViewLikedFilterBadge = 2131690059;
			
			// aapt resource value: 0x7f0f024c
			public const int TextViewLikedFilterTitle = 2131690060;
			
			// aapt resource value: 0x7f0f024d
			public const int TextView_Description = 2131690061;
			
			// aapt resource value: 0x7f0f024e
			public const int TextView_Title = 2131690062;
			
			// aapt resource value: 0x7f0f024f
			public const int ViewBubbleTip = 2131690063;
			
			// aapt resource value: 0x7f0f0250
			public const int ViewFilter = 2131690064;
			
			// aapt resource value: 0x7f0f0251
			public const int ViewGroup_ComposedImage = 2131690065;
			
			// aapt resource value: 0x7f0f0252
			public const int ViewGroup_MaskedImage = 2131690066;
			
			// aapt resource value: 0x7f0f0253
			public const int ViewPager_Pager = 2131690067;
			
			// aapt resource value: 0x7f0f0254
			public const int action_break_up_match = 2131690068;
			
			// aapt resource value: 0x7f0f0255
			public const int action_done = 2131690069;
			
			// aapt resource value: 0x7f0f0256
			public const int action_report = 2131690070;
			
			// aapt resource value: 0x7f0f0257
			public const int action_unlike = 2131690071;
			
			// aapt resource value: 0x7f0f0258
			public const int action_view = 2131690072;
			
			// aapt resource value: 0x7f0f0259
			public const int alert_button = 2131690073;
			
			// aapt resource value: 0x7f0f025a
			public const int alert_button_text = 2131690074;
			
			// aapt resource value: 0x7f0f025b
			public const int alert_image = 2131690075;
			
			// aapt resource value: 0x7f0f025c
			public const int alert_subtitle = 2131690076;
			
			// aapt resource value: 0x7f0f025d
			public const int alert_title = 2131690077;
			
			// aapt resource value: 0x7f0f025e
			public const int appBarLayout = 2131690078;
			
			// aapt resource value: 0x7f0f025f
			public const int app_bar = 2131690079;
			
			// aapt resource value: 0x7f0f0260
			public const int backgroundImageView1 = 2131690080;
			
			// aapt resource value: 0x7f0f0261
			public const int backgroundImageView2 = 2131690081;
			
			// aapt resource value: 0x7f0f0262
			public const int busy_label = 2131690082;
			
			// aapt resource value: 0x7f0f0263
			public const int button_chat = 2131690083;
			
			// aapt resource value: 0x7f0f0264
			public const int button_label = 2131690084;
			
			// aapt resource value: 0x7f0f0265
			public const int buttons_divider = 2131690085;
			
			// aapt resource value: 0x7f0f0266
			public const int chatButton = 2131690086;
			
			// aapt resource value: 0x7f0f0267
			public const int chatButtonContainer = 2131690087;
			
			// aapt resource value: 0x7f0f0268
			public const int chat_message_cell_container = 2131690088;
			
			// aapt resource value: 0x7f0f0269
			public const int chat_message_cell_message = 2131690089;
			
			// aapt resource value: 0x7f0f026a
			public const int chat_message_cell_profile_image = 2131690090;
			
			// aapt resource value: 0x7f0f026b
			public const int chat_message_cell_profile_image_button = 2131690091;
			
			// aapt resource value: 0x7f0f026c
			public const int chat_message_cell_time = 2131690092;
			
			// aapt resource value: 0x7f0f026d
			public const int chat_overview_item_root = 2131690093;
			
			// aapt resource value: 0x7f0f026e
			public const int chat_overview_last_message_text_view = 2131690094;
			
			// aapt resource value: 0x7f0f026f
			public const int chat_overview_profile_image_view = 2131690095;
			
			// aapt resource value: 0x7f0f0270
			public const int chat_overview_profile_name_text_view = 2131690096;
			
			// aapt resource value: 0x7f0f0271
			public const int chat_overview_unread_indicator = 2131690097;
			
			// aapt resource value: 0x7f0f0272
			public const int chat_send_button = 2131690098;
			
			// aapt resource value: 0x7f0f0273
			public const int check_in_date = 2131690099;
			
			// aapt resource value: 0x7f0f0274
			public const int check_in_image = 2131690100;
			
			// aapt resource value: 0x7f0f0275
			public const int check_in_image_container = 2131690101;
			
			// aapt resource value: 0x7f0f0276
			public const int check_in_message = 2131690102;
			
			// aapt resource value: 0x7f0f0277
			public const int check_in_mood = 2131690103;
			
			// aapt resource value: 0x7f0f0278
			public const int check_in_place = 2131690104;
			
			// aapt resource value: 0x7f0f0279
			public const int checkinButton = 2131690105;
			
			// aapt resource value: 0x7f0f027a
			public const int checkinButtonText = 2131690106;
			
			// aapt resource value: 0x7f0f027b
			public const int checkinImage = 2131690107;
			
			// aapt resource value: 0x7f0f027c
			public const int checkinMap = 2131690108;
			
			// aapt resource value: 0x7f0f027d
			public const int checkinMapContainer = 2131690109;
			
			// aapt resource value: 0x7f0f027e
			public const int checkin_button = 2131690110;
			
			// aapt resource value: 0x7f0f027f
			public const int checkin_imageContainer = 2131690111;
			
			// aapt resource value: 0x7f0f0280
			public const int checkin_text = 2131690112;
			
			// aapt resource value: 0x7f0f0281
			public const int closeButton = 2131690113;
			
			// aapt resource value: 0x7f0f0282
			public const int deck_card_chat_button = 2131690114;
			
			// aapt resource value: 0x7f0f0283
			public const int deck_card_chat_text = 2131690115;
			
			// aapt resource value: 0x7f0f0284
			public const int deck_card_checkin_button = 2131690116;
			
			// aapt resource value: 0x7f0f0285
			public const int deck_card_checkin_button_tip = 2131690117;
			
			// aapt resource value: 0x7f0f0286
			public const int deck_card_checkins_label = 2131690118;
			
			// aapt resource value: 0x7f0f0287
			public const int deck_card_description_text = 2131690119;
			
			// aapt resource value: 0x7f0f0288
			public const int deck_card_dislike_button = 2131690120;
			
			// aapt resource value: 0x7f0f0289
			public const int deck_card_edit_pictures_container = 2131690121;
			
			// aapt resource value: 0x7f0f028a
			public const int deck_card_edit_profile_container = 2131690122;
			
			// aapt resource value: 0x7f0f028b
			public const int deck_card_job_age_text = 2131690123;
			
			// aapt resource value: 0x7f0f028c
			public const int deck_card_like_button = 2131690124;
			
			// aapt resource value: 0x7f0f028d
			public const int deck_card_mutual_interests_label = 2131690125;
			
			// aapt resource value: 0x7f0f028e
			public const int deck_card_mutual_interests_text = 2131690126;
			
			// aapt resource value: 0x7f0f028f
			public const int deck_card_page_indicators_container = 2131690127;
			
			// aapt resource value: 0x7f0f0290
			public const int deck_card_pager = 2131690128;
			
			// aapt resource value: 0x7f0f0291
			public const int deck_card_rating_buttons = 2131690129;
			
			// aapt resource value: 0x7f0f0292
			public const int deck_card_superlike_button = 2131690130;
			
			// aapt resource value: 0x7f0f0293
			public const int descriptionTextView = 2131690131;
			
			// aapt resource value: 0x7f0f0294
			public const int description_label = 2131690132;
			
			// aapt resource value: 0x7f0f0295
			public const int edit_pictures_add_button = 2131690133;
			
			// aapt resource value: 0x7f0f0296
			public const int edit_pictures_text = 2131690134;
			
			// aapt resource value: 0x7f0f0297
			public const int edit_text = 2131690135;
			
			// aapt resource value: 0x7f0f0298
			public const int edittext = 2131690136;
			
			// aapt resource value: 0x7f0f0299
			public const int edittext_save_btn = 2131690137;
			
			// aapt resource value: 0x7f0f029a
			public const int edittext_save_btn_container = 2131690138;
			
			// aapt resource value: 0x7f0f029b
			public const int edittext_text_field_characters = 2131690139;
			
			// aapt resource value: 0x7f0f029c
			public const int edittext_text_field_header = 2131690140;
			
			// aapt resource value: 0x7f0f029d
			public const int edittext_text_field_image_title = 2131690141;
			
			// aapt resource value: 0x7f0f029e
			public const int edittext_text_field_margin_top = 2131690142;
			
			// aapt resource value: 0x7f0f029f
			public const int edittext_text_field_title = 2131690143;
			
			// aapt resource value: 0x7f0f02a0
			public const int extraContentContainer = 2131690144;
			
			// aapt resource value: 0x7f0f02a1
			public const int fb_picture_grid_cell = 2131690145;
			
			// aapt resource value: 0x7f0f02a2
			public const int fb_picture_list_cell = 2131690146;
			
			// aapt resource value: 0x7f0f02a3
			public const int fb_picture_list_cell_album_amount = 2131690147;
			
			// aapt resource value: 0x7f0f02a4
			public const int fb_picture_list_cell_album_name = 2131690148;
			
			// aapt resource value: 0x7f0f02a5
			public const int fb_picture_list_cell_image = 2131690149;
			
			// aapt resource value: 0x7f0f02a6
			public const int footer_bottom_space = 2131690150;
			
			// aapt resource value: 0x7f0f02a7
			public const int header_right_button = 2131690151;
			
			// aapt resource value: 0x7f0f02a8
			public const int itemBottomSpace = 2131690152;
			
			// aapt resource value: 0x7f0f02a9
			public const int itemRoot = 2131690153;
			
			// aapt resource value: 0x7f0f02aa
			public const int itemView = 2131690154;
			
			// aapt resource value: 0x7f0f02ab
			public const int itembottomBorder = 2131690155;
			
			// aapt resource value: 0x7f0f02ac
			public const int iv_match_1 = 2131690156;
			
			// aapt resource value: 0x7f0f02ad
			public const int iv_match_2 = 2131690157;
			
			// aapt resource value: 0x7f0f02ae
			public const int likeButton = 2131690158;
			
			// aapt resource value: 0x7f0f02af
			public const int listTypeTabLayout = 2131690159;
			
			// aapt resource value: 0x7f0f02b0
			public const int list_view = 2131690160;
			
			// aapt resource value: 0x7f0f02b1
			public const int map = 2131690161;
			
			// aapt resource value: 0x7f0f02b2
			public const int match_btn_timeline = 2131690162;
			
			// aapt resource value: 0x7f0f02b3
			public const int match_chat = 2131690163;
			
			// aapt resource value: 0x7f0f02b4
			public const int match_message = 2131690164;
			
			// aapt resource value: 0x7f0f02b5
			public const int match_title = 2131690165;
			
			// aapt resource value: 0x7f0f02b6
			public const int messageInput = 2131690166;
			
			// aapt resource value: 0x7f0f02b7
			public const int message_action_button = 2131690167;
			
			// aapt resource value: 0x7f0f02b8
			public const int message_item_root = 2131690168;
			
			// aapt resource value: 0x7f0f02b9
			public const int mood = 2131690169;
			
			// aapt resource value: 0x7f0f02ba
			public const int moodContainer = 2131690170;
			
			// aapt resource value: 0x7f0f02bb
			public const int moodIcon = 2131690171;
			
			// aapt resource value: 0x7f0f02bc
			public const int moodImage = 2131690172;
			
			// aapt resource value: 0x7f0f02bd
			public const int moodRoot = 2131690173;
			
			// aapt resource value: 0x7f0f02be
			public const int moodText = 2131690174;
			
			// aapt resource value: 0x7f0f02bf
			public const int moreMoodsButton = 2131690175;
			
			// aapt resource value: 0x7f0f02c0
			public const int nameLabel = 2131690176;
			
			// aapt resource value: 0x7f0f02c1
			public const int photoButtonContainer = 2131690177;
			
			// aapt resource value: 0x7f0f02c2
			public const int photoProgressBar = 2131690178;
			
			// aapt resource value: 0x7f0f02c3
			public const int photoThumb = 2131690179;
			
			// aapt resource value: 0x7f0f02c4
			public const int placeImage = 2131690180;
			
			// aapt resource value: 0x7f0f02c5
			public const int place_address = 2131690181;
			
			// aapt resource value: 0x7f0f02c6
			public const int place_cost = 2131690182;
			
			// aapt resource value: 0x7f0f02c7
			public const int place_name = 2131690183;
			
			// aapt resource value: 0x7f0f02c8
			public const int place_subtitle = 2131690184;
			
			// aapt resource value: 0x7f0f02c9
			public const int placeholder_label = 2131690185;
			
			// aapt resource value: 0x7f0f02ca
			public const int placesList = 2131690186;
			
			// aapt resource value: 0x7f0f02cb
			public const int popular_icon = 2131690187;
			
			// aapt resource value: 0x7f0f02cc
			public const int profileImage = 2131690188;
			
			// aapt resource value: 0x7f0f02cd
			public const int profileName = 2131690189;
			
			// aapt resource value: 0x7f0f02ce
			public const int profile_list_footer_image = 2131690190;
			
			// aapt resource value: 0x7f0f02cf
			public const int profile_list_footer_message = 2131690191;
			
			// aapt resource value: 0x7f0f02d0
			public const int profile_list_footer_title = 2131690192;
			
			// aapt resource value: 0x7f0f02d1
			public const int profile_name_textview = 2131690193;
			
			// aapt resource value: 0x7f0f02d2
			public const int profile_timeline_header = 2131690194;
			
			// aapt resource value: 0x7f0f02d3
			public const int progressBar = 2131690195;
			
			// aapt resource value: 0x7f0f02d4
			public const int progressTextView = 2131690196;
			
			// aapt resource value: 0x7f0f02d5
			public const int progress_text_view = 2131690197;
			
			// aapt resource value: 0x7f0f02d6
			public const int rating_like_button = 2131690198;
			
			// aapt resource value: 0x7f0f02d7
			public const int rating_reject_button = 2131690199;
			
			// aapt resource value: 0x7f0f02d8
			public const int recyclerView = 2131690200;
			
			// aapt resource value: 0x7f0f02d9
			public const int rejectButton = 2131690201;
			
			// aapt resource value: 0x7f0f02da
			public const int relativeLayoutContainer = 2131690202;
			
			// aapt resource value: 0x7f0f02db
			public const int reportButton = 2131690203;
			
			// aapt resource value: 0x7f0f02dc
			public const int reportButtonText = 2131690204;
			
			// aapt resource value: 0x7f0f02dd
			public const int reportMessage = 2131690205;
			
			// aapt resource value: 0x7f0f02de
			public const int retryButton = 2131690206;
			
			// aapt resource value: 0x7f0f02df
			public const int root_view = 2131690207;
			
			// aapt resource value: 0x7f0f02e0
			public const int row_profile_picture_delete_button = 2131690208;
			
			// aapt resource value: 0x7f0f02e1
			public const int row_profile_picture_drag_icon = 2131690209;
			
			// aapt resource value: 0x7f0f02e2
			public const int row_profile_picture_image = 2131690210;
			
			// aapt resource value: 0x7f0f02e3
			public const int search_place = 2131690211;
			
			// aapt resource value: 0x7f0f02e4
			public const int selectedMoodContainer = 2131690212;
			
			// aapt resource value: 0x7f0f02e5
			public const int selectedMoodEmoticon = 2131690213;
			
			// aapt resource value: 0x7f0f02e6
			public const int selectedMoodRemove = 2131690214;
			
			// aapt resource value: 0x7f0f02e7
			public const int selectedMoodText = 2131690215;
			
			// aapt resource value: 0x7f0f02e8
			public const int settings_header_subscriptions = 2131690216;
			
			// aapt resource value: 0x7f0f02e9
			public const int settings_row_FAQ = 2131690217;
			
			// aapt resource value: 0x7f0f02ea
			public const int settings_row_FAQ_label = 2131690218;
			
			// aapt resource value: 0x7f0f02eb
			public const int settings_row_contact_label = 2131690219;
			
			// aapt resource value: 0x7f0f02ec
			public const int settings_row_delete_account_label = 2131690220;
			
			// aapt resource value: 0x7f0f02ed
			public const int settings_row_logout_footer = 2131690221;
			
			// aapt resource value: 0x7f0f02ee
			public const int settings_row_logout_label = 2131690222;
			
			// aapt resource value: 0x7f0f02ef
			public const int settings_row_looking_for_age_range = 2131690223;
			
			// aapt resource value: 0x7f0f02f0
			public const int settings_row_looking_for_age_range_after = 2131690224;
			
			// aapt resource value: 0x7f0f02f1
			public const int settings_row_looking_for_age_range_before = 2131690225;
			
			// aapt resource value: 0x7f0f02f2
			public const int settings_row_looking_for_age_range_between = 2131690226;
			
			// aapt resource value: 0x7f0f02f3
			public const int settings_row_looking_for_age_range_edit = 2131690227;
			
			// aapt resource value: 0x7f0f02f4
			public const int settings_row_looking_for_age_range_edit_button = 2131690228;
			
			// aapt resource value: 0x7f0f02f5
			public const int settings_row_looking_for_age_range_edit_max = 2131690229;
			
			// aapt resource value: 0x7f0f02f6
			public const int settings_row_looking_for_age_range_edit_min = 2131690230;
			
			// aapt resource value: 0x7f0f02f7
			public const int settings_row_looking_for_age_range_nr_1 = 2131690231;
			
			// aapt resource value: 0x7f0f02f8
			public const int settings_row_looking_for_age_range_nr_2 = 2131690232;
			
			// aapt resource value: 0x7f0f02f9
			public const int settings_row_looking_for_men_label = 2131690233;
			
			// aapt resource value: 0x7f0f02fa
			public const int settings_row_looking_for_men_switch = 2131690234;
			
			// aapt resource value: 0x7f0f02fb
			public const int settings_row_looking_for_women_label = 2131690235;
			
			// aapt resource value: 0x7f0f02fc
			public const int settings_row_looking_for_women_switch = 2131690236;
			
			// aapt resource value: 0x7f0f02fd
			public const int settings_row_privacy_delay = 2131690237;
			
			// aapt resource value: 0x7f0f02fe
			public const int settings_row_privacy_delay_label = 2131690238;
			
			// aapt resource value: 0x7f0f02ff
			public const int settings_row_privacy_delay_switch = 2131690239;
			
			// aapt resource value: 0x7f0f0300
			public const int settings_row_privacy_footer = 2131690240;
			
			// aapt resource value: 0x7f0f0301
			public const int settings_row_privacy_policy_label = 2131690241;
			
			// aapt resource value: 0x7f0f0302
			public const int settings_row_subscriptions_feature_hero_filter = 2131690242;
			
			// aapt resource value: 0x7f0f0303
			public const int settings_row_subscriptions_feature_hero_filter_check = 2131690243;
			
			// aapt resource value: 0x7f0f0304
			public const int settings_row_subscriptions_feature_hero_filter_description_label = 2131690244;
			
			// aapt resource value: 0x7f0f0305
			public const int settings_row_subscriptions_feature_hero_filter_label = 2131690245;
			
			// aapt resource value: 0x7f0f0306
			public const int settings_row_subscriptions_feature_hero_filter_switch = 2131690246;
			
			// aapt resource value: 0x7f0f0307
			public const int settings_row_subscriptions_feature_liked_filter = 2131690247;
			
			// aapt resource value: 0x7f0f0308
			public const int settings_row_subscriptions_feature_liked_filter_check = 2131690248;
			
			// aapt resource value: 0x7f0f0309
			public const int settings_row_subscriptions_feature_liked_filter_description_label = 2131690249;
			
			// aapt resource value: 0x7f0f030a
			public const int settings_row_subscriptions_feature_liked_filter_label = 2131690250;
			
			// aapt resource value: 0x7f0f030b
			public const int settings_row_subscriptions_feature_liked_filter_switch = 2131690251;
			
			// aapt resource value: 0x7f0f030c
			public const int settings_row_subscriptions_feature_likes = 2131690252;
			
			// aapt resource value: 0x7f0f030d
			public const int settings_row_subscriptions_feature_likes_check = 2131690253;
			
			// aapt resource value: 0x7f0f030e
			public const int settings_row_subscriptions_feature_likes_description_label = 2131690254;
			
			// aapt resource value: 0x7f0f030f
			public const int settings_row_subscriptions_feature_likes_label = 2131690255;
			
			// aapt resource value: 0x7f0f0310
			public const int settings_row_subscriptions_feature_likes_switch = 2131690256;
			
			// aapt resource value: 0x7f0f0311
			public const int settings_row_subscriptions_feature_superlikes = 2131690257;
			
			// aapt resource value: 0x7f0f0312
			public const int settings_row_subscriptions_feature_superlikes_check = 2131690258;
			
			// aapt resource value: 0x7f0f0313
			public const int settings_row_subscriptions_feature_superlikes_description_label = 2131690259;
			
			// aapt resource value: 0x7f0f0314
			public const int settings_row_subscriptions_feature_superlikes_label = 2131690260;
			
			// aapt resource value: 0x7f0f0315
			public const int settings_row_subscriptions_feature_superlikes_switch = 2131690261;
			
			// aapt resource value: 0x7f0f0316
			public const int settings_row_subscriptions_footer = 2131690262;
			
			// aapt resource value: 0x7f0f0317
			public const int settings_row_subscriptions_footer_empty = 2131690263;
			
			// aapt resource value: 0x7f0f0318
			public const int settings_row_subscriptions_inactive_label = 2131690264;
			
			// aapt resource value: 0x7f0f0319
			public const int settings_row_subscriptions_start = 2131690265;
			
			// aapt resource value: 0x7f0f031a
			public const int settings_row_subscriptions_start_label = 2131690266;
			
			// aapt resource value: 0x7f0f031b
			public const int settings_row_terms_conditions_label = 2131690267;
			
			// aapt resource value: 0x7f0f031c
			public const int subscriptionCarouselButton = 2131690268;
			
			// aapt resource value: 0x7f0f031d
			public const int subscriptionCarouselContainer = 2131690269;
			
			// aapt resource value: 0x7f0f031e
			public const int subtitleLabel = 2131690270;
			
			// aapt resource value: 0x7f0f031f
			public const int suggestion_text = 2131690271;
			
			// aapt resource value: 0x7f0f0320
			public const int superLikeButton = 2131690272;
			
			// aapt resource value: 0x7f0f0321
			public const int superlike_warning_textview = 2131690273;
			
			// aapt resource value: 0x7f0f0322
			public const int swipe_layout = 2131690274;
			
			// aapt resource value: 0x7f0f0323
			public const int tag_mood_index = 2131690275;
			
			// aapt resource value: 0x7f0f0324
			public const int takePictureButton = 2131690276;
			
			// aapt resource value: 0x7f0f0325
			public const int textView = 2131690277;
			
			// aapt resource value: 0x7f0f0326
			public const int textViewMessage = 2131690278;
			
			// aapt resource value: 0x7f0f0327
			public const int textViewTitle = 2131690279;
			
			// aapt resource value: 0x7f0f0328
			public const int thumbnail = 2131690280;
			
			// aapt resource value: 0x7f0f0329
			public const int timelineSuperLikeButton = 2131690281;
			
			// aapt resource value: 0x7f0f032a
			public const int timeline_checkin_remove_button = 2131690282;
			
			// aapt resource value: 0x7f0f032b
			public const int timeline_checkin_remove_container = 2131690283;
			
			// aapt resource value: 0x7f0f032c
			public const int timeline_nav_bar_rating_buttons_container = 2131690284;
			
			// aapt resource value: 0x7f0f032d
			public const int timeline_recycler_view = 2131690285;
			
			// aapt resource value: 0x7f0f032e
			public const int timeplace_eventDateLabel = 2131690286;
			
			// aapt resource value: 0x7f0f032f
			public const int timeplace_iscommontaglabel = 2131690287;
			
			// aapt resource value: 0x7f0f0330
			public const int timeplace_placelabel = 2131690288;
			
			// aapt resource value: 0x7f0f0331
			public const int timeplace_timelabel = 2131690289;
			
			// aapt resource value: 0x7f0f0332
			public const int timeplace_timeplaceContainer = 2131690290;
			
			// aapt resource value: 0x7f0f0333
			public const int timeplace_timeplaceIcon = 2131690291;
			
			// aapt resource value: 0x7f0f0334
			public const int title_label = 2131690292;
			
			// aapt resource value: 0x7f0f0335
			public const int toolbarTitle = 2131690293;
			
			// aapt resource value: 0x7f0f0336
			public const int userImage = 2131690294;
			
			// aapt resource value: 0x7f0f0337
			public const int usernameMoreinfo = 2131690295;
			
			// aapt resource value: 0x7f0f0338
			public const int viewPager = 2131690296;
			
			// aapt resource value: 0x7f0f0339
			public const int viewPagerIndicator = 2131690297;
			
			// aapt resource value: 0x7f0f033a
			public const int viewStars = 2131690298;
			
			// aapt resource value: 0x7f0f033b
			public const int in_app_notification_image = 2131690299;
			
			// aapt resource value: 0x7f0f033c
			public const int in_app_notification_text = 2131690300;
		}
		
		public class Integer {
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
			
			public const int abc_config_activityDefaultDur = 2131558401;
			
			public const int abc_config_activityShortDur = 2131558402;
			
			public const int app_bar_elevation_anim_duration = 2131558406;
			
			public const int bottom_sheet_slide_duration = 2131558407;
			
			public const int cancel_button_image_alpha = 2131558403;
			
			public const int config_tooltipAnimTime = 2131558404;
			
			public const int default_circle_indicator_orientation = 2131558416;
			
			public const int default_title_indicator_footer_indicator_style = 2131558417;
			
			public const int design_snackbar_text_max_lines = 2131558405;
			
			public const int design_tab_indicator_anim_duration_ms = 2131558408;
			
			public const int google_play_services_version = 2131558400;
			
			public const int hide_password_duration = 2131558409;
			
			public const int mtrl_btn_anim_delay_ms = 2131558410;
			
			public const int mtrl_btn_anim_duration_ms = 2131558411;
			
			public const int mtrl_chip_anim_duration = 2131558412;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131558413;
			
			public const int show_password_duration = 2131558414;
			
			public const int status_bar_notification_info_maxnum = 2131558415;
		}
		
		public class Interpolator {
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
			
			public const int mtrl_fast_out_linear_in = 2131165184;
			
			public const int mtrl_fast_out_slow_in = 2131165185;
			
			public const int mtrl_linear = 2131165186;
			
			public const int mtrl_linear_out_slow_in = 2131165187;
		}
	}
}
#pragma warning restore 1591
