#pragma warning disable 1591

namespace Zalvidor.Droid {
	
	
	/// <summary>
	///  Auto-generated class that contains the IDs for application resources
	/// </summary>
	public partial class Resource {
		
		/// <summary>
		///  Auto-generated class that contains all compiled android resources
		/// </summary>
		public class Mipmap {
			/// <summary>
			///  Auto-generated constant value for: Icon
			/// </summary>
			public const int Icon = 2130903040;
			
			/// <summary>
			///  Auto-generated constant value for: musicNote
			/// </summary>
			public const int musicNote = 2130903041;

			/// <summary>
			///  Auto-generated constant value for: notification_icon
			/// </summary>
			public const int notification_icon = 2130903042;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		/// <summary>
		///  Auto-generated class that contains all compiled android resources
		/// </summary>
		public class Layout {
			/// <summary>
			///  Auto-generated constant value for: abc_action_bar_title_item
			/// </summary>
			public const int abc_action_bar_title_item = 2130968576;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_bar_up_container
			/// </summary>
			public const int abc_action_bar_up_container = 2130968577;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_menu_item_layout
			/// </summary>
			public const int abc_action_menu_item_layout = 2130968578;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_menu_layout
			/// </summary>
			public const int abc_action_menu_layout = 2130968579;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_mode_bar
			/// </summary>
			public const int abc_action_mode_bar = 2130968580;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_mode_close_item_material
			/// </summary>
			public const int abc_action_mode_close_item_material = 2130968581;
			
			/// <summary>
			///  Auto-generated constant value for: abc_activity_chooser_view
			/// </summary>
			public const int abc_activity_chooser_view = 2130968582;
			
			/// <summary>
			///  Auto-generated constant value for: abc_activity_chooser_view_list_item
			/// </summary>
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			/// <summary>
			///  Auto-generated constant value for: abc_alert_dialog_button_bar_material
			/// </summary>
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			/// <summary>
			///  Auto-generated constant value for: abc_alert_dialog_material
			/// </summary>
			public const int abc_alert_dialog_material = 2130968585;
			
			/// <summary>
			///  Auto-generated constant value for: abc_alert_dialog_title_material
			/// </summary>
			public const int abc_alert_dialog_title_material = 2130968586;
			
			/// <summary>
			///  Auto-generated constant value for: abc_cascading_menu_item_layout
			/// </summary>
			public const int abc_cascading_menu_item_layout = 2130968587;
			
			/// <summary>
			///  Auto-generated constant value for: abc_dialog_title_material
			/// </summary>
			public const int abc_dialog_title_material = 2130968588;
			
			/// <summary>
			///  Auto-generated constant value for: abc_expanded_menu_layout
			/// </summary>
			public const int abc_expanded_menu_layout = 2130968589;
			
			/// <summary>
			///  Auto-generated constant value for: abc_list_menu_item_checkbox
			/// </summary>
			public const int abc_list_menu_item_checkbox = 2130968590;
			
			/// <summary>
			///  Auto-generated constant value for: abc_list_menu_item_icon
			/// </summary>
			public const int abc_list_menu_item_icon = 2130968591;
			
			/// <summary>
			///  Auto-generated constant value for: abc_list_menu_item_layout
			/// </summary>
			public const int abc_list_menu_item_layout = 2130968592;
			
			/// <summary>
			///  Auto-generated constant value for: abc_list_menu_item_radio
			/// </summary>
			public const int abc_list_menu_item_radio = 2130968593;
			
			/// <summary>
			///  Auto-generated constant value for: abc_popup_menu_header_item_layout
			/// </summary>
			public const int abc_popup_menu_header_item_layout = 2130968594;
			
			/// <summary>
			///  Auto-generated constant value for: abc_popup_menu_item_layout
			/// </summary>
			public const int abc_popup_menu_item_layout = 2130968595;
			
			/// <summary>
			///  Auto-generated constant value for: abc_screen_content_include
			/// </summary>
			public const int abc_screen_content_include = 2130968596;
			
			/// <summary>
			///  Auto-generated constant value for: abc_screen_simple
			/// </summary>
			public const int abc_screen_simple = 2130968597;
			
			/// <summary>
			///  Auto-generated constant value for: abc_screen_simple_overlay_action_mode
			/// </summary>
			public const int abc_screen_simple_overlay_action_mode = 2130968598;
			
			/// <summary>
			///  Auto-generated constant value for: abc_screen_toolbar
			/// </summary>
			public const int abc_screen_toolbar = 2130968599;
			
			/// <summary>
			///  Auto-generated constant value for: abc_search_dropdown_item_icons_2line
			/// </summary>
			public const int abc_search_dropdown_item_icons_2line = 2130968600;
			
			/// <summary>
			///  Auto-generated constant value for: abc_search_view
			/// </summary>
			public const int abc_search_view = 2130968601;
			
			/// <summary>
			///  Auto-generated constant value for: abc_select_dialog_material
			/// </summary>
			public const int abc_select_dialog_material = 2130968602;
			
			/// <summary>
			///  Auto-generated constant value for: abc_tooltip
			/// </summary>
			public const int abc_tooltip = 2130968603;
			
			/// <summary>
			///  Auto-generated constant value for: ActivityFrameLayout
			/// </summary>
			public const int ActivityFrameLayout = 2130968604;
			
			/// <summary>
			///  Auto-generated constant value for: browser_actions_context_menu_page
			/// </summary>
			public const int browser_actions_context_menu_page = 2130968605;
			
			/// <summary>
			///  Auto-generated constant value for: browser_actions_context_menu_row
			/// </summary>
			public const int browser_actions_context_menu_row = 2130968606;
			
			/// <summary>
			///  Auto-generated constant value for: ChatFragment
			/// </summary>
			public const int ChatFragment = 2130968607;
			
			/// <summary>
			///  Auto-generated constant value for: ChatItem
			/// </summary>
			public const int ChatItem = 2130968608;

            /// <summary>
            ///  Auto-generated constant value for: ChatOverviewFragment
            /// </summary>
            public const int ChatOverviewFragment = 2130968609;

            /// <summary>
            ///  Auto-generated constant value for: ChatReceivedMessageItem
            /// </summary>
            public const int ChatReceivedMessageItem = 2130968610;

            /// <summary>
            ///  Auto-generated constant value for: ChatSentMessageItem
            /// </summary>
            public const int ChatSentMessageItem = 2130968611;

            /// <summary>
            ///  Auto-generated constant value for: ChatSuperLikeItem
            /// </summary>
            public const int ChatSuperLikeItem = 2130968612;

            /// <summary>
            ///  Auto-generated constant value for: CheckInCustomPlaceDialog
            /// </summary>
            public const int CheckInCustomPlaceDialog = 2130968613;

            /// <summary>
            ///  Auto-generated constant value for: CheckInMessageFragment
            /// </summary>
            public const int CheckInMessageFragment = 2130968614;

            /// <summary>
            ///  Auto-generated constant value for: CheckInPlacesFragment
            /// </summary>
            public const int CheckInPlacesFragment = 2130968615;

            /// <summary>
            ///  Auto-generated constant value for: CheckInProfileDetailItem
            /// </summary>
            public const int CheckInProfileDetailItem = 2130968616;

            /// <summary>
            ///  Auto-generated constant value for: CheckInTimelineItem
            /// </summary>
            public const int CheckInTimelineItem = 2130968617;

            /// <summary>
            ///  Auto-generated constant value for: com_facebook_activity_layout
            /// </summary>
            public const int com_facebook_activity_layout = 2130968618;

            /// <summary>
            ///  Auto-generated constant value for: com_facebook_device_auth_dialog_fragment
            /// </summary>
            public const int com_facebook_device_auth_dialog_fragment = 2130968619;

            /// <summary>
            ///  Auto-generated constant value for: com_facebook_login_fragment
            /// </summary>
            public const int com_facebook_login_fragment = 2130968620;

            /// <summary>
            ///  Auto-generated constant value for: com_facebook_smart_device_dialog_fragment
            /// </summary>
            public const int com_facebook_smart_device_dialog_fragment = 2130968621;

            /// <summary>
            ///  Auto-generated constant value for: CustomPlaceListItem
            /// </summary>
            public const int CustomPlaceListItem = 2130968622;

            /// <summary>
            ///  Auto-generated constant value for: DefaultListFragment
            /// </summary>
            public const int DefaultListFragment = 2130968623;

            /// <summary>
            ///  Auto-generated constant value for: design_bottom_navigation_item
            /// </summary>
            public const int design_bottom_navigation_item = 2130968624;

            /// <summary>
            ///  Auto-generated constant value for: design_bottom_sheet_dialog
            /// </summary>
            public const int design_bottom_sheet_dialog = 2130968625;

            /// <summary>
            ///  Auto-generated constant value for: design_layout_snackbar
            /// </summary>
            public const int design_layout_snackbar = 2130968626;

            /// <summary>
            ///  Auto-generated constant value for: design_layout_snackbar_include
            /// </summary>
            public const int design_layout_snackbar_include = 2130968627;

            /// <summary>
            ///  Auto-generated constant value for: design_layout_tab_icon
            /// </summary>
            public const int design_layout_tab_icon = 2130968628;

            /// <summary>
            ///  Auto-generated constant value for: design_layout_tab_text
            /// </summary>
            public const int design_layout_tab_text = 2130968629;

            /// <summary>
            ///  Auto-generated constant value for: design_menu_item_action_area
            /// </summary>
            public const int design_menu_item_action_area = 2130968630;

            /// <summary>
            ///  Auto-generated constant value for: design_navigation_item
            /// </summary>
            public const int design_navigation_item = 2130968631;

            /// <summary>
            ///  Auto-generated constant value for: design_navigation_item_header
            /// </summary>
            public const int design_navigation_item_header = 2130968632;

            /// <summary>
            ///  Auto-generated constant value for: design_navigation_item_separator
            /// </summary>
            public const int design_navigation_item_separator = 2130968633;

            /// <summary>
            ///  Auto-generated constant value for: design_navigation_item_subheader
            /// </summary>
            public const int design_navigation_item_subheader = 2130968634;

            /// <summary>
            ///  Auto-generated constant value for: design_navigation_menu
            /// </summary>
            public const int design_navigation_menu = 2130968635;

            /// <summary>
            ///  Auto-generated constant value for: design_navigation_menu_item
            /// </summary>
            public const int design_navigation_menu_item = 2130968636;

            /// <summary>
            ///  Auto-generated constant value for: design_text_input_password_icon
            /// </summary>
            public const int design_text_input_password_icon = 2130968637;

            /// <summary>
            ///  Auto-generated constant value for: EditPicturesFacebookAlbumItem
            /// </summary>
            public const int EditPicturesFacebookAlbumItem = 2130968638;

            /// <summary>
            ///  Auto-generated constant value for: EditPicturesFacebookAlbumLoading
            /// </summary>
            public const int EditPicturesFacebookAlbumLoading = 2130968639;

            /// <summary>
            ///  Auto-generated constant value for: EditPicturesFacebookPictureItem
            /// </summary>
            public const int EditPicturesFacebookPictureItem = 2130968640;

            /// <summary>
            ///  Auto-generated constant value for: EditPicturesFacebookPictureLoading
            /// </summary>
            public const int EditPicturesFacebookPictureLoading = 2130968641;

            /// <summary>
            ///  Auto-generated constant value for: EditPicturesFragment
            /// </summary>
            public const int EditPicturesFragment = 2130968642;

            /// <summary>
            ///  Auto-generated constant value for: EventListItem
            /// </summary>
            public const int EventListItem = 2130968643;

            /// <summary>
            ///  Auto-generated constant value for: FeatureLimitationDialog
            /// </summary>
            public const int FeatureLimitationDialog = 2130968644;

            /// <summary>
            ///  Auto-generated constant value for: FirstCheckInDialog
            /// </summary>
            public const int FirstCheckInDialog = 2130968645;

            /// <summary>
            ///  Auto-generated constant value for: hockeyapp_activity_expiry_info
            /// </summary>
            public const int hockeyapp_activity_expiry_info = 2130968646;

            /// <summary>
            ///  Auto-generated constant value for: hockeyapp_activity_feedback
            /// </summary>
            public const int hockeyapp_activity_feedback = 2130968647;

            /// <summary>
            ///  Auto-generated constant value for: hockeyapp_activity_login
            /// </summary>
            public const int hockeyapp_activity_login = 2130968648;

            /// <summary>
            ///  Auto-generated constant value for: hockeyapp_activity_update
            /// </summary>
            public const int hockeyapp_activity_update = 2130968649;

            /// <summary>
            ///  Auto-generated constant value for: hockeyapp_fragment_update
            /// </summary>
            public const int hockeyapp_fragment_update = 2130968650;

            /// <summary>
            ///  Auto-generated constant value for: hockeyapp_view_feedback_message
            /// </summary>
            public const int hockeyapp_view_feedback_message = 2130968651;

            /// <summary>
            ///  Auto-generated constant value for: ItsAMatchDialog
            /// </summary>
            public const int ItsAMatchDialog = 2130968652;

            /// <summary>
            ///  Auto-generated constant value for: LoginActivity
            /// </summary>
            public const int LoginActivity = 2130968653;

            /// <summary>
            ///  Auto-generated constant value for: LoginHelloDialog
            /// </summary>
            public const int LoginHelloDialog = 2130968654;

            /// <summary>
            ///  Auto-generated constant value for: MainActivity
            /// </summary>
            public const int MainActivity = 2130968655;

            /// <summary>
            ///  Auto-generated constant value for: messenger_button_send_blue_large
            /// </summary>
            public const int messenger_button_send_blue_large = 2130968656;

            /// <summary>
            ///  Auto-generated constant value for: messenger_button_send_blue_round
            /// </summary>
            public const int messenger_button_send_blue_round = 2130968657;

            /// <summary>
            ///  Auto-generated constant value for: messenger_button_send_blue_small
            /// </summary>
            public const int messenger_button_send_blue_small = 2130968658;

            /// <summary>
            ///  Auto-generated constant value for: messenger_button_send_white_large
            /// </summary>
            public const int messenger_button_send_white_large = 2130968659;

            /// <summary>
            ///  Auto-generated constant value for: messenger_button_send_white_round
            /// </summary>
            public const int messenger_button_send_white_round = 2130968660;

            /// <summary>
            ///  Auto-generated constant value for: messenger_button_send_white_small
            /// </summary>
            public const int messenger_button_send_white_small = 2130968661;

            /// <summary>
            ///  Auto-generated constant value for: mood_quick_list_item
            /// </summary>
            public const int mood_quick_list_item = 2130968662;

            /// <summary>
            ///  Auto-generated constant value for: MoodListItem
            /// </summary>
            public const int MoodListItem = 2130968663;

            /// <summary>
            ///  Auto-generated constant value for: mtrl_layout_snackbar
            /// </summary>
            public const int mtrl_layout_snackbar = 2130968664;

            /// <summary>
            ///  Auto-generated constant value for: mtrl_layout_snackbar_include
            /// </summary>
            public const int mtrl_layout_snackbar_include = 2130968665;

            /// <summary>
            ///  Auto-generated constant value for: notification_action
            /// </summary>
            public const int notification_action = 2130968666;

            /// <summary>
            ///  Auto-generated constant value for: notification_action_tombstone
            /// </summary>
            public const int notification_action_tombstone = 2130968667;

            /// <summary>
            ///  Auto-generated constant value for: notification_media_action
            /// </summary>
            public const int notification_media_action = 2130968668;

            /// <summary>
            ///  Auto-generated constant value for: notification_media_cancel_action
            /// </summary>
            public const int notification_media_cancel_action = 2130968669;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_big_media
            /// </summary>
            public const int notification_template_big_media = 2130968670;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_big_media_custom
            /// </summary>
            public const int notification_template_big_media_custom = 2130968671;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_big_media_narrow
            /// </summary>
            public const int notification_template_big_media_narrow = 2130968672;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_big_media_narrow_custom
            /// </summary>
            public const int notification_template_big_media_narrow_custom = 2130968673;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_custom_big
            /// </summary>
            public const int notification_template_custom_big = 2130968674;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_icon_group
            /// </summary>
            public const int notification_template_icon_group = 2130968675;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_lines_media
            /// </summary>
            public const int notification_template_lines_media = 2130968676;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_media
            /// </summary>
            public const int notification_template_media = 2130968677;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_media_custom
            /// </summary>
            public const int notification_template_media_custom = 2130968678;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_part_chronometer
            /// </summary>
            public const int notification_template_part_chronometer = 2130968679;

            /// <summary>
            ///  Auto-generated constant value for: notification_template_part_time
            /// </summary>
            public const int notification_template_part_time = 2130968680;

            /// <summary>
            ///  Auto-generated constant value for: OnboardingActivity
            /// </summary>
            public const int OnboardingActivity = 2130968681;

            /// <summary>
            ///  Auto-generated constant value for: OnboardingPageFragment
            /// </summary>
            public const int OnboardingPageFragment = 2130968682;

            /// <summary>
            ///  Auto-generated constant value for: PagerPhotoContainer
            /// </summary>
            public const int PagerPhotoContainer = 2130968683;

            /// <summary>
            ///  Auto-generated constant value for: place_autocomplete_fragment
            /// </summary>
            public const int place_autocomplete_fragment = 2130968684;

            /// <summary>
            ///  Auto-generated constant value for: place_autocomplete_item_powered_by_google
            /// </summary>
            public const int place_autocomplete_item_powered_by_google = 2130968685;

            /// <summary>
            ///  Auto-generated constant value for: place_autocomplete_item_prediction
            /// </summary>
            public const int place_autocomplete_item_prediction = 2130968686;

            /// <summary>
            ///  Auto-generated constant value for: place_autocomplete_progress
            /// </summary>
            public const int place_autocomplete_progress = 2130968687;

            /// <summary>
            ///  Auto-generated constant value for: PlaceHeaderListItem
            /// </summary>
            public const int PlaceHeaderListItem = 2130968688;

            /// <summary>
            ///  Auto-generated constant value for: PlaceListItem
            /// </summary>
            public const int PlaceListItem = 2130968689;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_error_text
            /// </summary>
            public const int places_autocomplete_error_text = 2130968690;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_fragment
            /// </summary>
            public const int places_autocomplete_fragment = 2130968691;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_item_powered_by_google
            /// </summary>
            public const int places_autocomplete_item_powered_by_google = 2130968692;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_item_prediction
            /// </summary>
            public const int places_autocomplete_item_prediction = 2130968693;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_main_fullscreen
            /// </summary>
            public const int places_autocomplete_main_fullscreen = 2130968694;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_main_overlay
            /// </summary>
            public const int places_autocomplete_main_overlay = 2130968695;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_progress
            /// </summary>
            public const int places_autocomplete_progress = 2130968696;

            /// <summary>
            ///  Auto-generated constant value for: places_autocomplete_search_bar
            /// </summary>
            public const int places_autocomplete_search_bar = 2130968697;

            /// <summary>
            ///  Auto-generated constant value for: PoweredByListItem
            /// </summary>
            public const int PoweredByListItem = 2130968698;

            /// <summary>
            ///  Auto-generated constant value for: ProfileDetailHeader
            /// </summary>
            public const int ProfileDetailHeader = 2130968699;

            /// <summary>
            ///  Auto-generated constant value for: ProfileFragment
            /// </summary>
            public const int ProfileFragment = 2130968700;

            /// <summary>
            ///  Auto-generated constant value for: ProfilePictureListItem
            /// </summary>
            public const int ProfilePictureListItem = 2130968701;

            /// <summary>
            ///  Auto-generated constant value for: ProfilePicturesFooter
            /// </summary>
            public const int ProfilePicturesFooter = 2130968702;

            /// <summary>
            ///  Auto-generated constant value for: ProfilePicturesHeader
            /// </summary>
            public const int ProfilePicturesHeader = 2130968703;

            /// <summary>
            ///  Auto-generated constant value for: ProfileProgress
            /// </summary>
            public const int ProfileProgress = 2130968704;

            /// <summary>
            ///  Auto-generated constant value for: ProgressBar
            /// </summary>
            public const int ProgressBar = 2130968705;

            /// <summary>
            ///  Auto-generated constant value for: ReportDialogFragment
            /// </summary>
            public const int ReportDialogFragment = 2130968706;

            /// <summary>
            ///  Auto-generated constant value for: SearchButtonListItem
            /// </summary>
            public const int SearchButtonListItem = 2130968707;

            /// <summary>
            ///  Auto-generated constant value for: SearchCheckInEventsFragment
            /// </summary>
            public const int SearchCheckInEventsFragment = 2130968708;

            /// <summary>
            ///  Auto-generated constant value for: SearchCheckInPlacesFragment
            /// </summary>
            public const int SearchCheckInPlacesFragment = 2130968709;

            /// <summary>
            ///  Auto-generated constant value for: select_dialog_item_material
            /// </summary>
            public const int select_dialog_item_material = 2130968710;

            /// <summary>
            ///  Auto-generated constant value for: select_dialog_multichoice_material
            /// </summary>
            public const int select_dialog_multichoice_material = 2130968711;

            /// <summary>
            ///  Auto-generated constant value for: select_dialog_singlechoice_material
            /// </summary>
            public const int select_dialog_singlechoice_material = 2130968712;

            /// <summary>
            ///  Auto-generated constant value for: SettingsFragment
            /// </summary>
            public const int SettingsFragment = 2130968713;

            /// <summary>
            ///  Auto-generated constant value for: StoreFragment
            /// </summary>
            public const int StoreFragment = 2130968714;

            /// <summary>
            ///  Auto-generated constant value for: SubscriptionCarousel
            /// </summary>
            public const int SubscriptionCarousel = 2130968715;

            /// <summary>
            ///  Auto-generated constant value for: SubscriptionCarouselPage
            /// </summary>
            public const int SubscriptionCarouselPage = 2130968716;

            /// <summary>
            ///  Auto-generated constant value for: SubscriptionProductItem
            /// </summary>
            public const int SubscriptionProductItem = 2130968717;

            /// <summary>
            ///  Auto-generated constant value for: SubscriptionProductsFooter
            /// </summary>
            public const int SubscriptionProductsFooter = 2130968718;

            /// <summary>
            ///  Auto-generated constant value for: SubscriptionProductsHeader
            /// </summary>
            public const int SubscriptionProductsHeader = 2130968719;

            /// <summary>
            ///  Auto-generated constant value for: SuggestedPlaceListItem
            /// </summary>
            public const int SuggestedPlaceListItem = 2130968720;

            /// <summary>
            ///  Auto-generated constant value for: support_simple_spinner_dropdown_item
            /// </summary>
            public const int support_simple_spinner_dropdown_item = 2130968721;

            /// <summary>
            ///  Auto-generated constant value for: TabItemLayout
            /// </summary>
            public const int TabItemLayout = 2130968722;

            /// <summary>
            ///  Auto-generated constant value for: TextEditorDialogFragment
            /// </summary>
            public const int TextEditorDialogFragment = 2130968723;

            /// <summary>
            ///  Auto-generated constant value for: themed_circles
            /// </summary>
            public const int themed_circles = 2130968724;

            /// <summary>
            ///  Auto-generated constant value for: themed_titles
            /// </summary>
            public const int themed_titles = 2130968725;

            /// <summary>
            ///  Auto-generated constant value for: TimelineFooterItem
            /// </summary>
            public const int TimelineFooterItem = 2130968726;

            /// <summary>
            ///  Auto-generated constant value for: TimelineFragment
            /// </summary>
            public const int TimelineFragment = 2130968727;

            /// <summary>
            ///  Auto-generated constant value for: TimelineHeaderItem
            /// </summary>
            public const int TimelineHeaderItem = 2130968728;

            /// <summary>
            ///  Auto-generated constant value for: TransactionFragment
            /// </summary>
            public const int TransactionFragment = 2130968729;

            /// <summary>
            ///  Auto-generated constant value for: UserProfileDetailHeader
            /// </summary>
            public const int UserProfileDetailHeader = 2130968730;

            /// <summary>
            ///  Auto-generated constant value for: ViewImageDialog
            /// </summary>
            public const int ViewImageDialog = 2130968731;

            /// <summary>
            ///  Auto-generated constant value for: vpi__tab
            /// </summary>
            public const int vpi__tab = 2130968732;
            
            // aapt resource value: 0x7f04009d
            public const int Activity = 2130968733;
            
            // aapt resource value: 0x7f04009e
            public const int CheckInCustomLocation = 2130968734;
            
            // aapt resource value: 0x7f04009f
            public const int a_onboarding = 2130968735;
            
            // aapt resource value: 0x7f0400a0
            public const int activity_profile_details_header = 2130968736;
            
            // aapt resource value: 0x7f0400a1
            public const int adapter_profile_detail_footer = 2130968737;
            
            // aapt resource value: 0x7f0400a2
            public const int adapter_store_footer_item = 2130968738;
            
            // aapt resource value: 0x7f0400a3
            public const int adapter_store_header_item = 2130968739;
            
            // aapt resource value: 0x7f0400a4
            public const int adapter_store_item = 2130968740;
            
            // aapt resource value: 0x7f0400a5
            public const int component_user_profile_header = 2130968741;
            
            // aapt resource value: 0x7f0400a6
            public const int dialog_fragment_edittext = 2130968742;
            
            // aapt resource value: 0x7f0400a7
            public const int dialog_report = 2130968743;
            
            // aapt resource value: 0x7f0400a8
            public const int dialog_view_image = 2130968744;
            
            // aapt resource value: 0x7f0400a9
            public const int feature_limitation_layout = 2130968745;
            
            // aapt resource value: 0x7f0400aa
            public const int first_checkin_info_layout_v2 = 2130968746;
            
            // aapt resource value: 0x7f0400ab
            public const int fragment = 2130968747;
            
            // aapt resource value: 0x7f0400ac
            public const int fragment_chat = 2130968748;
            
            // aapt resource value: 0x7f0400ad
            public const int fragment_check_in_places = 2130968749;
            
            // aapt resource value: 0x7f0400ae
            public const int fragment_check_in_places_search = 2130968750;
            
            // aapt resource value: 0x7f0400af
            public const int fragment_checkin_message = 2130968751;
            
            // aapt resource value: 0x7f0400b0
            public const int fragment_checkin_moods_dialog = 2130968752;
            
            // aapt resource value: 0x7f0400b1
            public const int fragment_settings = 2130968753;
            
            // aapt resource value: 0x7f0400b2
            public const int fragment_simple_list = 2130968754;
            
            // aapt resource value: 0x7f0400b3
            public const int fragment_store = 2130968755;
            
            // aapt resource value: 0x7f0400b4
            public const int fragment_store_transaction = 2130968756;
            
            // aapt resource value: 0x7f0400b5
            public const int fragment_timeline = 2130968757;
            
            // aapt resource value: 0x7f0400b6
            public const int item_profile_rating_widget = 2130968758;
            
            // aapt resource value: 0x7f0400b7
            public const int list_item_edit_pictures_footer = 2130968759;
            
            // aapt resource value: 0x7f0400b8
            public const int list_item_edit_pictures_header = 2130968760;
            
            // aapt resource value: 0x7f0400b9
            public const int list_item_profile_detail_footer = 2130968761;
            
            // aapt resource value: 0x7f0400ba
            public const int listitem_mood_big = 2130968762;
            
            // aapt resource value: 0x7f0400bb
            public const int listitem_mood_small = 2130968763;
            
            // aapt resource value: 0x7f0400bc
            public const int match_layout = 2130968764;
            
            // aapt resource value: 0x7f0400bd
            public const int profile_detail_footer = 2130968765;
            
            // aapt resource value: 0x7f0400be
            public const int profile_detail_header = 2130968766;
            
            // aapt resource value: 0x7f0400bf
            public const int simple_list = 2130968767;
            
            // aapt resource value: 0x7f0400c0
            public const int subscription_carousel_item_layout = 2130968768;
            
            // aapt resource value: 0x7f0400c1
            public const int subscription_carousel_layout = 2130968769;
            
            // aapt resource value: 0x7f0400c2
            public const int v_onboarding_page = 2130968770;
            
            // aapt resource value: 0x7f0400c3
            public const int view_custom_place = 2130968771;
            
            // aapt resource value: 0x7f0400c4
            public const int view_event = 2130968772;
            
            // aapt resource value: 0x7f0400c5
            public const int view_place = 2130968773;
            
            // aapt resource value: 0x7f0400c6
            public const int view_place_header = 2130968774;
            
            // aapt resource value: 0x7f0400c7
            public const int view_powered_by = 2130968775;
            
            // aapt resource value: 0x7f0400c8
            public const int view_search_button = 2130968776;
            
            // aapt resource value: 0x7f0400c9
            public const int view_suggested_place = 2130968777;
            
            // aapt resource value: 0x7f0400ca
            public const int activity_login = 2130968778;
            
            // aapt resource value: 0x7f0400cb
            public const int activity_main = 2130968779;
            
            // aapt resource value: 0x7f0400cc
            public const int fragment_check_in_events_search = 2130968780;
            
            // aapt resource value: 0x7f0400cd
            public const int grid_item_facebook_photo = 2130968781;
            
            // aapt resource value: 0x7f0400ce
            public const int grid_item_facebook_photo_loading = 2130968782;
            
            // aapt resource value: 0x7f0400cf
            public const int in_app_notification = 2130968783;
            
            // aapt resource value: 0x7f0400d0
            public const int list_item_chat = 2130968784;
            
            // aapt resource value: 0x7f0400d1
            public const int list_item_chat_message_received = 2130968785;
            
            // aapt resource value: 0x7f0400d2
            public const int list_item_chat_message_sent = 2130968786;
            
            // aapt resource value: 0x7f0400d3
            public const int list_item_chat_super_like = 2130968787;
            
            // aapt resource value: 0x7f0400d4
            public const int list_item_checkin_profile_detail = 2130968788;
            
            // aapt resource value: 0x7f0400d5
            public const int list_item_checkin_timeline = 2130968789;
            
            // aapt resource value: 0x7f0400d6
            public const int list_item_facebook_album = 2130968790;
            
            // aapt resource value: 0x7f0400d7
            public const int list_item_facebook_album_loading = 2130968791;
            
            // aapt resource value: 0x7f0400d8
            public const int list_item_profile_picture = 2130968792;
            
            static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		/// <summary>
		///  Auto-generated class that contains all compiled android resources
		/// </summary>
		public class Menu {
			/// <summary>
			///  Auto-generated constant value for: ChatMenu
			/// </summary>
			public const int ChatMenu = 2131820544;
			
			/// <summary>
			///  Auto-generated constant value for: EditPicturesMenu
			/// </summary>
			public const int EditPicturesMenu = 2131820545;
			
			/// <summary>
			///  Auto-generated constant value for: ProfileDetailMenu
			/// </summary>
			public const int ProfileDetailMenu = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int chat_menu = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int edit_pictures = 2131820548;
			
			// aapt resource value: 0x7f110005
			public const int profile_detail_menu = 2131820549;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		/// <summary>
		///  Auto-generated class that contains all compiled android resources
		/// </summary>
		public class Raw {
			/// <summary>
			///  Auto-generated constant value for: places_keep
			/// </summary>
			public const int places_keep = 2131296256;
						
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public class String {
			/// <summary>
			///  Auto-generated constant value for: abc_action_bar_home_description
			/// </summary>
			public const int abc_action_bar_home_description = 2131361854;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_bar_up_description
			/// </summary>
			public const int abc_action_bar_up_description = 2131361855;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_menu_overflow_description
			/// </summary>
			public const int abc_action_menu_overflow_description = 2131361856;
			
			/// <summary>
			///  Auto-generated constant value for: abc_action_mode_done
			/// </summary>
			public const int abc_action_mode_done = 2131361857;
			
			/// <summary>
			///  Auto-generated constant value for: abc_activity_chooser_view_see_all
			/// </summary>
			public const int abc_activity_chooser_view_see_all = 2131361858;
			
			/// <summary>
			///  Auto-generated constant value for: abc_activitychooserview_choose_application
			/// </summary>
			public const int abc_activitychooserview_choose_application = 2131361859;
			
			/// <summary>
			///  Auto-generated constant value for: abc_capital_off
			/// </summary>
			public const int abc_capital_off = 2131361860;
			
			/// <summary>
			///  Auto-generated constant value for: abc_capital_on
			/// </summary>
			public const int abc_capital_on = 2131361861;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_body_1_material
			/// </summary>
			public const int abc_font_family_body_1_material = 2131361882;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_body_2_material
			/// </summary>
			public const int abc_font_family_body_2_material = 2131361883;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_button_material
			/// </summary>
			public const int abc_font_family_button_material = 2131361884;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_caption_material
			/// </summary>
			public const int abc_font_family_caption_material = 2131361885;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_display_1_material
			/// </summary>
			public const int abc_font_family_display_1_material = 2131361886;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_display_2_material
			/// </summary>
			public const int abc_font_family_display_2_material = 2131361887;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_display_3_material
			/// </summary>
			public const int abc_font_family_display_3_material = 2131361888;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_display_4_material
			/// </summary>
			public const int abc_font_family_display_4_material = 2131361889;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_headline_material
			/// </summary>
			public const int abc_font_family_headline_material = 2131361890;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_menu_material
			/// </summary>
			public const int abc_font_family_menu_material = 2131361891;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_subhead_material
			/// </summary>
			public const int abc_font_family_subhead_material = 2131361892;
			
			/// <summary>
			///  Auto-generated constant value for: abc_font_family_title_material
			/// </summary>
			public const int abc_font_family_title_material = 2131361893;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_alt_shortcut_label
			/// </summary>
			public const int abc_menu_alt_shortcut_label = 2131361862;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_ctrl_shortcut_label
			/// </summary>
			public const int abc_menu_ctrl_shortcut_label = 2131361863;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_delete_shortcut_label
			/// </summary>
			public const int abc_menu_delete_shortcut_label = 2131361864;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_enter_shortcut_label
			/// </summary>
			public const int abc_menu_enter_shortcut_label = 2131361865;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_function_shortcut_label
			/// </summary>
			public const int abc_menu_function_shortcut_label = 2131361866;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_meta_shortcut_label
			/// </summary>
			public const int abc_menu_meta_shortcut_label = 2131361867;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_shift_shortcut_label
			/// </summary>
			public const int abc_menu_shift_shortcut_label = 2131361868;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_space_shortcut_label
			/// </summary>
			public const int abc_menu_space_shortcut_label = 2131361869;
			
			/// <summary>
			///  Auto-generated constant value for: abc_menu_sym_shortcut_label
			/// </summary>
			public const int abc_menu_sym_shortcut_label = 2131361870;
			
			/// <summary>
			///  Auto-generated constant value for: abc_prepend_shortcut_label
			/// </summary>
			public const int abc_prepend_shortcut_label = 2131361871;
			
			/// <summary>
			///  Auto-generated constant value for: abc_search_hint
			/// </summary>
			public const int abc_search_hint = 2131361872;
			
			/// <summary>
			///  Auto-generated constant value for: abc_searchview_description_clear
			/// </summary>
			public const int abc_searchview_description_clear = 2131361873;
			
			/// <summary>
			///  Auto-generated constant value for: abc_searchview_description_query
			/// </summary>
			public const int abc_searchview_description_query = 2131361874;
			
			/// <summary>
			///  Auto-generated constant value for: abc_searchview_description_search
			/// </summary>
			public const int abc_searchview_description_search = 2131361875;
			
			/// <summary>
			///  Auto-generated constant value for: abc_searchview_description_submit
			/// </summary>
			public const int abc_searchview_description_submit = 2131361876;
			
			/// <summary>
			///  Auto-generated constant value for: abc_searchview_description_voice
			/// </summary>
			public const int abc_searchview_description_voice = 2131361877;
			
			/// <summary>
			///  Auto-generated constant value for: abc_shareactionprovider_share_with
			/// </summary>
			public const int abc_shareactionprovider_share_with = 2131361878;
			
			/// <summary>
			///  Auto-generated constant value for: abc_shareactionprovider_share_with_application
			/// </summary>
			public const int abc_shareactionprovider_share_with_application = 2131361879;
			
			/// <summary>
			///  Auto-generated constant value for: abc_toolbar_collapse_description
			/// </summary>
			public const int abc_toolbar_collapse_description = 2131361880;
			
			/// <summary>
			///  Auto-generated constant value for: app_font
			/// </summary>
			public const int app_font = 2131361984;
			
			/// <summary>
			///  Auto-generated constant value for: app_name
			/// </summary>
			public const int app_name = 2131361979;
			
			/// <summary>
			///  Auto-generated constant value for: appbar_scrolling_view_behavior
			/// </summary>
			public const int appbar_scrolling_view_behavior = 2131361894;
			
			/// <summary>
			///  Auto-generated constant value for: bottom_sheet_behavior
			/// </summary>
			public const int bottom_sheet_behavior = 2131361895;
			
			/// <summary>
			///  Auto-generated constant value for: character_counter_content_description
			/// </summary>
			public const int character_counter_content_description = 2131361896;
			
			/// <summary>
			///  Auto-generated constant value for: character_counter_pattern
			/// </summary>
			public const int character_counter_pattern = 2131361897;
			
			/// <summary>
			///  Auto-generated constant value for: com_crashlytics_android_build_id
			/// </summary>
			public const int com_crashlytics_android_build_id = 2131361980;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_device_auth_instructions
			/// </summary>
			public const int com_facebook_device_auth_instructions = 2131361831;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_image_download_unknown_error
			/// </summary>
			public const int com_facebook_image_download_unknown_error = 2131361832;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_internet_permission_error_message
			/// </summary>
			public const int com_facebook_internet_permission_error_message = 2131361833;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_internet_permission_error_title
			/// </summary>
			public const int com_facebook_internet_permission_error_title = 2131361834;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_like_button_liked
			/// </summary>
			public const int com_facebook_like_button_liked = 2131361835;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_like_button_not_liked
			/// </summary>
			public const int com_facebook_like_button_not_liked = 2131361836;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loading
			/// </summary>
			public const int com_facebook_loading = 2131361837;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_cancel_action
			/// </summary>
			public const int com_facebook_loginview_cancel_action = 2131361838;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_log_in_button
			/// </summary>
			public const int com_facebook_loginview_log_in_button = 2131361839;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_log_in_button_continue
			/// </summary>
			public const int com_facebook_loginview_log_in_button_continue = 2131361840;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_log_in_button_long
			/// </summary>
			public const int com_facebook_loginview_log_in_button_long = 2131361841;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_log_out_action
			/// </summary>
			public const int com_facebook_loginview_log_out_action = 2131361842;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_log_out_button
			/// </summary>
			public const int com_facebook_loginview_log_out_button = 2131361843;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_logged_in_as
			/// </summary>
			public const int com_facebook_loginview_logged_in_as = 2131361844;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_loginview_logged_in_using_facebook
			/// </summary>
			public const int com_facebook_loginview_logged_in_using_facebook = 2131361845;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_send_button_text
			/// </summary>
			public const int com_facebook_send_button_text = 2131361846;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_share_button_text
			/// </summary>
			public const int com_facebook_share_button_text = 2131361847;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_smart_device_instructions
			/// </summary>
			public const int com_facebook_smart_device_instructions = 2131361848;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_smart_device_instructions_or
			/// </summary>
			public const int com_facebook_smart_device_instructions_or = 2131361849;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_smart_login_confirmation_cancel
			/// </summary>
			public const int com_facebook_smart_login_confirmation_cancel = 2131361850;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_smart_login_confirmation_continue_as
			/// </summary>
			public const int com_facebook_smart_login_confirmation_continue_as = 2131361851;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_smart_login_confirmation_title
			/// </summary>
			public const int com_facebook_smart_login_confirmation_title = 2131361852;
			
			/// <summary>
			///  Auto-generated constant value for: com_facebook_tooltip_default
			/// </summary>
			public const int com_facebook_tooltip_default = 2131361853;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_enable_button
			/// </summary>
			public const int common_google_play_services_enable_button = 2131361804;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_enable_text
			/// </summary>
			public const int common_google_play_services_enable_text = 2131361805;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_enable_title
			/// </summary>
			public const int common_google_play_services_enable_title = 2131361806;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_install_button
			/// </summary>
			public const int common_google_play_services_install_button = 2131361807;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_install_text
			/// </summary>
			public const int common_google_play_services_install_text = 2131361808;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_install_title
			/// </summary>
			public const int common_google_play_services_install_title = 2131361809;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_notification_channel_name
			/// </summary>
			public const int common_google_play_services_notification_channel_name = 2131361810;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_notification_ticker
			/// </summary>
			public const int common_google_play_services_notification_ticker = 2131361811;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_unknown_issue
			/// </summary>
			public const int common_google_play_services_unknown_issue = 2131361803;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_unsupported_text
			/// </summary>
			public const int common_google_play_services_unsupported_text = 2131361812;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_update_button
			/// </summary>
			public const int common_google_play_services_update_button = 2131361813;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_update_text
			/// </summary>
			public const int common_google_play_services_update_text = 2131361814;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_update_title
			/// </summary>
			public const int common_google_play_services_update_title = 2131361815;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_updating_text
			/// </summary>
			public const int common_google_play_services_updating_text = 2131361816;
			
			/// <summary>
			///  Auto-generated constant value for: common_google_play_services_wear_update_text
			/// </summary>
			public const int common_google_play_services_wear_update_text = 2131361817;
			
			/// <summary>
			///  Auto-generated constant value for: common_open_on_phone
			/// </summary>
			public const int common_open_on_phone = 2131361818;
			
			/// <summary>
			///  Auto-generated constant value for: common_signin_button_text
			/// </summary>
			public const int common_signin_button_text = 2131361819;
			
			/// <summary>
			///  Auto-generated constant value for: common_signin_button_text_long
			/// </summary>
			public const int common_signin_button_text_long = 2131361820;
			
			/// <summary>
			///  Auto-generated constant value for: default_web_client_id
			/// </summary>
			public const int default_web_client_id = 2131361794;
			
			/// <summary>
			///  Auto-generated constant value for: fab_transformation_scrim_behavior
			/// </summary>
			public const int fab_transformation_scrim_behavior = 2131361898;
			
			/// <summary>
			///  Auto-generated constant value for: fab_transformation_sheet_behavior
			/// </summary>
			public const int fab_transformation_sheet_behavior = 2131361899;
			
			/// <summary>
			///  Auto-generated constant value for: fabric_api_key
			/// </summary>
			public const int fabric_api_key = 2131361985;
			
			/// <summary>
			///  Auto-generated constant value for: facebook_app_id
			/// </summary>
			public const int facebook_app_id = 2131361983;
			
			/// <summary>
			///  Auto-generated constant value for: fcm_fallback_notification_channel_label
			/// </summary>
			public const int fcm_fallback_notification_channel_label = 2131361829;
			
			/// <summary>
			///  Auto-generated constant value for: firebase_database_url
			/// </summary>
			public const int firebase_database_url = 2131361795;
			
			/// <summary>
			///  Auto-generated constant value for: gcm_defaultSenderId
			/// </summary>
			public const int gcm_defaultSenderId = 2131361792;
			
			/// <summary>
			///  Auto-generated constant value for: general_notification_channel_id
			/// </summary>
			public const int general_notification_channel_id = 2131361981;
			
			/// <summary>
			///  Auto-generated constant value for: general_notification_channel_name
			/// </summary>
			public const int general_notification_channel_name = 2131361982;
			
			/// <summary>
			///  Auto-generated constant value for: google_api_key
			/// </summary>
			public const int google_api_key = 2131361796;
			
			/// <summary>
			///  Auto-generated constant value for: google_app_id
			/// </summary>
			public const int google_app_id = 2131361793;
			
			/// <summary>
			///  Auto-generated constant value for: google_crash_reporting_api_key
			/// </summary>
			public const int google_crash_reporting_api_key = 2131361797;
			
			/// <summary>
			///  Auto-generated constant value for: google_maps_api_key
			/// </summary>
			public const int google_maps_api_key = 2131361986;
			
			/// <summary>
			///  Auto-generated constant value for: google_storage_bucket
			/// </summary>
			public const int google_storage_bucket = 2131361798;
			
			/// <summary>
			///  Auto-generated constant value for: hide_bottom_view_on_scroll_behavior
			/// </summary>
			public const int hide_bottom_view_on_scroll_behavior = 2131361900;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_crash_dialog_app_name_fallback
			/// </summary>
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131361908;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_crash_dialog_message
			/// </summary>
			public const int hockeyapp_crash_dialog_message = 2131361909;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_crash_dialog_negative_button
			/// </summary>
			public const int hockeyapp_crash_dialog_negative_button = 2131361910;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_crash_dialog_neutral_button
			/// </summary>
			public const int hockeyapp_crash_dialog_neutral_button = 2131361911;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_crash_dialog_positive_button
			/// </summary>
			public const int hockeyapp_crash_dialog_positive_button = 2131361912;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_crash_dialog_title
			/// </summary>
			public const int hockeyapp_crash_dialog_title = 2131361913;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_dialog_error_message
			/// </summary>
			public const int hockeyapp_dialog_error_message = 2131361914;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_dialog_error_title
			/// </summary>
			public const int hockeyapp_dialog_error_title = 2131361915;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_dialog_negative_button
			/// </summary>
			public const int hockeyapp_dialog_negative_button = 2131361916;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_dialog_positive_button
			/// </summary>
			public const int hockeyapp_dialog_positive_button = 2131361917;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_download_failed_dialog_message
			/// </summary>
			public const int hockeyapp_download_failed_dialog_message = 2131361918;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_download_failed_dialog_negative_button
			/// </summary>
			public const int hockeyapp_download_failed_dialog_negative_button = 2131361919;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_download_failed_dialog_positive_button
			/// </summary>
			public const int hockeyapp_download_failed_dialog_positive_button = 2131361920;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_download_failed_dialog_title
			/// </summary>
			public const int hockeyapp_download_failed_dialog_title = 2131361921;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_error_no_network_message
			/// </summary>
			public const int hockeyapp_error_no_network_message = 2131361922;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_expiry_info_text
			/// </summary>
			public const int hockeyapp_expiry_info_text = 2131361923;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_expiry_info_title
			/// </summary>
			public const int hockeyapp_expiry_info_title = 2131361924;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_attach_file
			/// </summary>
			public const int hockeyapp_feedback_attach_file = 2131361925;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_attach_picture
			/// </summary>
			public const int hockeyapp_feedback_attach_picture = 2131361926;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_attachment_button_text
			/// </summary>
			public const int hockeyapp_feedback_attachment_button_text = 2131361927;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_attachment_error
			/// </summary>
			public const int hockeyapp_feedback_attachment_error = 2131361928;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_attachment_loading
			/// </summary>
			public const int hockeyapp_feedback_attachment_loading = 2131361929;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_email_hint
			/// </summary>
			public const int hockeyapp_feedback_email_hint = 2131361930;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_failed_text
			/// </summary>
			public const int hockeyapp_feedback_failed_text = 2131361931;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_failed_title
			/// </summary>
			public const int hockeyapp_feedback_failed_title = 2131361932;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_fetching_feedback_text
			/// </summary>
			public const int hockeyapp_feedback_fetching_feedback_text = 2131361933;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_generic_error
			/// </summary>
			public const int hockeyapp_feedback_generic_error = 2131361934;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_last_updated_text
			/// </summary>
			public const int hockeyapp_feedback_last_updated_text = 2131361935;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_max_attachments_allowed
			/// </summary>
			public const int hockeyapp_feedback_max_attachments_allowed = 2131361936;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_message_hint
			/// </summary>
			public const int hockeyapp_feedback_message_hint = 2131361937;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_name_hint
			/// </summary>
			public const int hockeyapp_feedback_name_hint = 2131361938;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_refresh_button_text
			/// </summary>
			public const int hockeyapp_feedback_refresh_button_text = 2131361939;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_response_button_text
			/// </summary>
			public const int hockeyapp_feedback_response_button_text = 2131361940;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_select_file
			/// </summary>
			public const int hockeyapp_feedback_select_file = 2131361941;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_select_picture
			/// </summary>
			public const int hockeyapp_feedback_select_picture = 2131361942;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_send_button_text
			/// </summary>
			public const int hockeyapp_feedback_send_button_text = 2131361943;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_send_generic_error
			/// </summary>
			public const int hockeyapp_feedback_send_generic_error = 2131361944;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_send_network_error
			/// </summary>
			public const int hockeyapp_feedback_send_network_error = 2131361945;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_sending_feedback_text
			/// </summary>
			public const int hockeyapp_feedback_sending_feedback_text = 2131361946;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_subject_hint
			/// </summary>
			public const int hockeyapp_feedback_subject_hint = 2131361947;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_title
			/// </summary>
			public const int hockeyapp_feedback_title = 2131361948;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_validate_email_empty
			/// </summary>
			public const int hockeyapp_feedback_validate_email_empty = 2131361949;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_validate_email_error
			/// </summary>
			public const int hockeyapp_feedback_validate_email_error = 2131361950;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_validate_name_error
			/// </summary>
			public const int hockeyapp_feedback_validate_name_error = 2131361951;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_validate_subject_error
			/// </summary>
			public const int hockeyapp_feedback_validate_subject_error = 2131361952;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_feedback_validate_text_error
			/// </summary>
			public const int hockeyapp_feedback_validate_text_error = 2131361953;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_login_email_hint
			/// </summary>
			public const int hockeyapp_login_email_hint = 2131361954;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_login_headline_text
			/// </summary>
			public const int hockeyapp_login_headline_text = 2131361955;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_login_headline_text_email_only
			/// </summary>
			public const int hockeyapp_login_headline_text_email_only = 2131361956;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_login_login_button_text
			/// </summary>
			public const int hockeyapp_login_login_button_text = 2131361957;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_login_missing_credentials_toast
			/// </summary>
			public const int hockeyapp_login_missing_credentials_toast = 2131361958;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_login_password_hint
			/// </summary>
			public const int hockeyapp_login_password_hint = 2131361959;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_dialog_message
			/// </summary>
			public const int hockeyapp_paint_dialog_message = 2131361960;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_dialog_negative_button
			/// </summary>
			public const int hockeyapp_paint_dialog_negative_button = 2131361961;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_dialog_neutral_button
			/// </summary>
			public const int hockeyapp_paint_dialog_neutral_button = 2131361962;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_dialog_positive_button
			/// </summary>
			public const int hockeyapp_paint_dialog_positive_button = 2131361963;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_indicator_toast
			/// </summary>
			public const int hockeyapp_paint_indicator_toast = 2131361964;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_menu_clear
			/// </summary>
			public const int hockeyapp_paint_menu_clear = 2131361965;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_menu_save
			/// </summary>
			public const int hockeyapp_paint_menu_save = 2131361966;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_paint_menu_undo
			/// </summary>
			public const int hockeyapp_paint_menu_undo = 2131361967;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_permission_dialog_negative_button
			/// </summary>
			public const int hockeyapp_permission_dialog_negative_button = 2131361968;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_permission_dialog_positive_button
			/// </summary>
			public const int hockeyapp_permission_dialog_positive_button = 2131361969;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_permission_update_message
			/// </summary>
			public const int hockeyapp_permission_update_message = 2131361970;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_permission_update_title
			/// </summary>
			public const int hockeyapp_permission_update_title = 2131361971;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_update_button
			/// </summary>
			public const int hockeyapp_update_button = 2131361972;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_update_dialog_message
			/// </summary>
			public const int hockeyapp_update_dialog_message = 2131361973;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_update_dialog_negative_button
			/// </summary>
			public const int hockeyapp_update_dialog_negative_button = 2131361974;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_update_dialog_positive_button
			/// </summary>
			public const int hockeyapp_update_dialog_positive_button = 2131361975;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_update_dialog_title
			/// </summary>
			public const int hockeyapp_update_dialog_title = 2131361976;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_update_mandatory_toast
			/// </summary>
			public const int hockeyapp_update_mandatory_toast = 2131361977;
			
			/// <summary>
			///  Auto-generated constant value for: hockeyapp_update_version_details_label
			/// </summary>
			public const int hockeyapp_update_version_details_label = 2131361978;
			
			/// <summary>
			///  Auto-generated constant value for: library_name
			/// </summary>
			public const int library_name = 2131361800;
			
			/// <summary>
			///  Auto-generated constant value for: menu_action_done
			/// </summary>
			public const int menu_action_done = 2131361990;
			
			/// <summary>
			///  Auto-generated constant value for: menu_cancel_like
			/// </summary>
			public const int menu_cancel_like = 2131361988;
			
			/// <summary>
			///  Auto-generated constant value for: menu_cancel_match
			/// </summary>
			public const int menu_cancel_match = 2131361987;
			
			/// <summary>
			///  Auto-generated constant value for: menu_report
			/// </summary>
			public const int menu_report = 2131361989;
			
			/// <summary>
			///  Auto-generated constant value for: menu_view_profile
			/// </summary>
			public const int menu_view_profile = 2131361991;
			
			/// <summary>
			///  Auto-generated constant value for: messenger_send_button_text
			/// </summary>
			public const int messenger_send_button_text = 2131361830;
			
			/// <summary>
			///  Auto-generated constant value for: mtrl_chip_close_icon_content_description
			/// </summary>
			public const int mtrl_chip_close_icon_content_description = 2131361901;
			
			/// <summary>
			///  Auto-generated constant value for: password_toggle_content_description
			/// </summary>
			public const int password_toggle_content_description = 2131361902;
			
			/// <summary>
			///  Auto-generated constant value for: path_password_eye
			/// </summary>
			public const int path_password_eye = 2131361903;
			
			/// <summary>
			///  Auto-generated constant value for: path_password_eye_mask_strike_through
			/// </summary>
			public const int path_password_eye_mask_strike_through = 2131361904;
			
			/// <summary>
			///  Auto-generated constant value for: path_password_eye_mask_visible
			/// </summary>
			public const int path_password_eye_mask_visible = 2131361905;
			
			/// <summary>
			///  Auto-generated constant value for: path_password_strike_through
			/// </summary>
			public const int path_password_strike_through = 2131361906;
			
			/// <summary>
			///  Auto-generated constant value for: place_autocomplete_clear_button
			/// </summary>
			public const int place_autocomplete_clear_button = 2131361801;
			
			/// <summary>
			///  Auto-generated constant value for: place_autocomplete_search_hint
			/// </summary>
			public const int place_autocomplete_search_hint = 2131361802;
			
			/// <summary>
			///  Auto-generated constant value for: places_autocomplete_clear_button
			/// </summary>
			public const int places_autocomplete_clear_button = 2131361821;
			
			/// <summary>
			///  Auto-generated constant value for: places_autocomplete_label
			/// </summary>
			public const int places_autocomplete_label = 2131361822;
			
			/// <summary>
			///  Auto-generated constant value for: places_autocomplete_no_results_for_query
			/// </summary>
			public const int places_autocomplete_no_results_for_query = 2131361823;
			
			/// <summary>
			///  Auto-generated constant value for: places_autocomplete_search_hint
			/// </summary>
			public const int places_autocomplete_search_hint = 2131361824;
			
			/// <summary>
			///  Auto-generated constant value for: places_cancel
			/// </summary>
			public const int places_cancel = 2131361825;
			
			/// <summary>
			///  Auto-generated constant value for: places_powered_by_google
			/// </summary>
			public const int places_powered_by_google = 2131361826;
			
			/// <summary>
			///  Auto-generated constant value for: places_search_error
			/// </summary>
			public const int places_search_error = 2131361827;
			
			/// <summary>
			///  Auto-generated constant value for: places_try_again
			/// </summary>
			public const int places_try_again = 2131361828;
			
			/// <summary>
			///  Auto-generated constant value for: project_id
			/// </summary>
			public const int project_id = 2131361799;
			
			/// <summary>
			///  Auto-generated constant value for: search_menu_title
			/// </summary>
			public const int search_menu_title = 2131361881;
			
			/// <summary>
			///  Auto-generated constant value for: status_bar_notification_info_overflow
			/// </summary>
			public const int status_bar_notification_info_overflow = 2131361907;
			
			// aapt resource value: 0x7f0a00c8
			public const int NotificationChannelId = 2131361992;
			
			// aapt resource value: 0x7f0a00c9
			public const int NotificationChannelName = 2131361993;
			
			// aapt resource value: 0x7f0a00ca
			public const int TypefaceRegular = 2131361994;
			
			// aapt resource value: 0x7f0a00cb
			public const int google_maps_key = 2131361995;
			
			// aapt resource value: 0x7f0a00cc
			public const int mood_bored = 2131361996;
			
			// aapt resource value: 0x7f0a00cd
			public const int mood_happy = 2131361997;
			
			// aapt resource value: 0x7f0a00ce
			public const int mood_hungry = 2131361998;
			
			// aapt resource value: 0x7f0a00cf
			public const int mood_in_love = 2131361999;
			
			// aapt resource value: 0x7f0a00d0
			public const int mood_party = 2131362000;
			
			// aapt resource value: 0x7f0a00d1
			public const int mood_relaxed = 2131362001;
			
			// aapt resource value: 0x7f0a00d2
			public const int mood_sporty = 2131362002;
			
			// aapt resource value: 0x7f0a00d3
			public const int mood_tired = 2131362003;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
