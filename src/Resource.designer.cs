#pragma warning disable 1591

namespace Canteen.Droid {
	
	
	/// <summary>
	///  AAPT自动生成的资原文件。
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040007
			public const int anim_left_out = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int anim_right_in = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int AnimActivityNull = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int AnimActivitySlideInRight = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int FadeIn = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int FadeOut = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int fragment_slide_left_enter = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int fragment_slide_left_exit = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int fragment_slide_left_in = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int fragment_slide_left_out = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int fragment_slide_right_out = 2130968593;
			
			// aapt resource value: 0x7f040000
			public const int hidden = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int in_from_left = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int in_from_right = 2130968578;
			
			// aapt resource value: 0x7f040012
			public const int left_out = 2130968594;
			
			// aapt resource value: 0x7f040003
			public const int out_to_left = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int out_to_right = 2130968580;
			
			// aapt resource value: 0x7f040013
			public const int push_bottom_in = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int push_in = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int push_out = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int push_top_out = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int right_in = 2130968599;
			
			// aapt resource value: 0x7f040005
			public const int show = 2130968581;
			
			// aapt resource value: 0x7f040018
			public const int slide_in_right = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int slide_out_left = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int SlideInLeft = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int SlideInRight = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int SlideOutLeft = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int SlideRight = 2130968605;
			
			// aapt resource value: 0x7f040006
			public const int stay = 2130968582;
			
			// aapt resource value: 0x7f04001e
			public const int trans_left_in = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int trans_right_out = 2130968607;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Animator {
			
			// aapt resource value: 0x7f090000
			public const int FadeIn = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int FadeOut = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int SlideInRight = 2131296258;
			
			static Animator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animator() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f010008
			public const int swipeActionLeft = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int swipeActionRight = 2130771977;
			
			// aapt resource value: 0x7f010001
			public const int swipeAnimationTime = 2130771969;
			
			// aapt resource value: 0x7f010006
			public const int swipeBackView = 2130771974;
			
			// aapt resource value: 0x7f010004
			public const int swipeCloseAllItemsWhenMoveList = 2130771972;
			
			// aapt resource value: 0x7f01000a
			public const int swipeDrawableChecked = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int swipeDrawableUnchecked = 2130771979;
			
			// aapt resource value: 0x7f010005
			public const int swipeFrontView = 2130771973;
			
			// aapt resource value: 0x7f010007
			public const int swipeMode = 2130771975;
			
			// aapt resource value: 0x7f010002
			public const int swipeOffsetLeft = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int swipeOffsetRight = 2130771971;
			
			// aapt resource value: 0x7f010000
			public const int swipeOpenOnLongPress = 2130771968;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f050003
			public const int auditfail = 2131034115;
			
			// aapt resource value: 0x7f050002
			public const int auditsucc = 2131034114;
			
			// aapt resource value: 0x7f050001
			public const int auditwait = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int gray = 2131034112;
			
			// aapt resource value: 0x7f050004
			public const int tab = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int tabselector = 2131034117;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ArrowLeft = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ArrowRight = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int BorderGray = 2130837506;
			
			// aapt resource value: 0x7f020037
			public const int boy = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int btn_left = 2130837560;
			
			// aapt resource value: 0x7f020003
			public const int CalendarFail = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int CalendarNo = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int CalendarNormal = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int CalendarSucc = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int CalendarWait = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int CalendarWeekday = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int Camera = 2130837513;
			
			// aapt resource value: 0x7f020039
			public const int CanteenUpload = 2130837561;
			
			// aapt resource value: 0x7f02000a
			public const int CheckBoxOff = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int CheckBoxOn = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int CheckBoxSelector = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int Cookbook = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int Cookbook_Off = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int Cookbook_On = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int Editing = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int Feeding = 2130837521;
			
			// aapt resource value: 0x7f02003a
			public const int feeding_company_icon_01 = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int feeding_company_icon_02 = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int feeding_company_icon_03 = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int feeding_company_icon_04 = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int feeding_company_icon_05 = 2130837566;
			
			// aapt resource value: 0x7f020012
			public const int Feeding_Off = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int Feeding_On = 2130837523;
			
			// aapt resource value: 0x7f02003f
			public const int girl = 2130837567;
			
			// aapt resource value: 0x7f020014
			public const int Home = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int Home_Off = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int Home_On = 2130837526;
			
			// aapt resource value: 0x7f020040
			public const int ic_action_refresh = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int ic_list_meat = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int ic_list_other = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int ic_list_soup = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int ic_list_staple = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int ic_list_vegetable = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int ic_media_add = 2130837574;
			
			// aapt resource value: 0x7f020017
			public const int Icon = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int Icon512 = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int Launcher = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int LauncherV1 = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int Library = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int Loading = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int Loginbackground = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int LoginLogo = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int Mail = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int Material = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int MenAvatar = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int Message = 2130837538;
			
			// aapt resource value: 0x7f020047
			public const int page_indicator = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int page_indicator_focused = 2130837576;
			
			// aapt resource value: 0x7f020023
			public const int PageIndicatorFocused = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int PageIndicatorUnfocused = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int ReportForm = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int ReportForm_Off = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int ReportForm_On = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int Search = 2130837544;
			
			// aapt resource value: 0x7f020049
			public const int search = 2130837577;
			
			// aapt resource value: 0x7f020029
			public const int Setting = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int TabCookbookSelector = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int TabFeedingSelector = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int TabHomeSelector = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int TabLineSelector = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int TabOn = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int TabReportFormSelector = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int TabSelector = 2130837552;
			
			// aapt resource value: 0x7f02004a
			public const int TitleBarPerson = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int TitleBarSearch = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int TitleBarSet = 2130837580;
			
			// aapt resource value: 0x7f020031
			public const int Type1 = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int Type2 = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int Type3 = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int Type4 = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int Type5 = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int WomenAvatar = 2130837558;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f08005f
			public const int actionBar = 2131230815;
			
			// aapt resource value: 0x7f080071
			public const int Add = 2131230833;
			
			// aapt resource value: 0x7f080072
			public const int add = 2131230834;
			
			// aapt resource value: 0x7f080073
			public const int addMaterial = 2131230835;
			
			// aapt resource value: 0x7f080074
			public const int Amount = 2131230836;
			
			// aapt resource value: 0x7f080075
			public const int Area = 2131230837;
			
			// aapt resource value: 0x7f080076
			public const int Avatar = 2131230838;
			
			// aapt resource value: 0x7f080077
			public const int Back = 2131230839;
			
			// aapt resource value: 0x7f080078
			public const int back = 2131230840;
			
			// aapt resource value: 0x7f080000
			public const int both = 2131230720;
			
			// aapt resource value: 0x7f080033
			public const int btn1 = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int btn2 = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int btn3 = 2131230773;
			
			// aapt resource value: 0x7f080037
			public const int btn4 = 2131230775;
			
			// aapt resource value: 0x7f080038
			public const int btn5 = 2131230776;
			
			// aapt resource value: 0x7f080039
			public const int btn6 = 2131230777;
			
			// aapt resource value: 0x7f080079
			public const int btn_add = 2131230841;
			
			// aapt resource value: 0x7f08007a
			public const int btn_feedback = 2131230842;
			
			// aapt resource value: 0x7f08007b
			public const int btn_left = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public const int btn_report = 2131230844;
			
			// aapt resource value: 0x7f08007d
			public const int btn_save = 2131230845;
			
			// aapt resource value: 0x7f080010
			public const int btnAdd = 2131230736;
			
			// aapt resource value: 0x7f080021
			public const int btnAddBlank = 2131230753;
			
			// aapt resource value: 0x7f08006a
			public const int btnArea1 = 2131230826;
			
			// aapt resource value: 0x7f08006c
			public const int btnArea2 = 2131230828;
			
			// aapt resource value: 0x7f08006e
			public const int btnArea3 = 2131230830;
			
			// aapt resource value: 0x7f08007e
			public const int btnBlank = 2131230846;
			
			// aapt resource value: 0x7f080011
			public const int btnCancel = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int btnComplete = 2131230738;
			
			// aapt resource value: 0x7f080028
			public const int btnContainer = 2131230760;
			
			// aapt resource value: 0x7f080022
			public const int btnDate = 2131230754;
			
			// aapt resource value: 0x7f080046
			public const int btnDel = 2131230790;
			
			// aapt resource value: 0x7f080024
			public const int btnEndDate = 2131230756;
			
			// aapt resource value: 0x7f08001f
			public const int btnFeedback = 2131230751;
			
			// aapt resource value: 0x7f080062
			public const int btnGender = 2131230818;
			
			// aapt resource value: 0x7f08002d
			public const int btnLeft = 2131230765;
			
			// aapt resource value: 0x7f080054
			public const int btnLogin = 2131230804;
			
			// aapt resource value: 0x7f080069
			public const int btnLogoff = 2131230825;
			
			// aapt resource value: 0x7f080019
			public const int btnMaterial = 2131230745;
			
			// aapt resource value: 0x7f080013
			public const int btnMode = 2131230739;
			
			// aapt resource value: 0x7f080026
			public const int btnNext = 2131230758;
			
			// aapt resource value: 0x7f080068
			public const int btnPassword = 2131230824;
			
			// aapt resource value: 0x7f080030
			public const int btnProfile = 2131230768;
			
			// aapt resource value: 0x7f080056
			public const int btnPurchase = 2131230806;
			
			// aapt resource value: 0x7f08007f
			public const int btnReport = 2131230847;
			
			// aapt resource value: 0x7f080029
			public const int btnReported = 2131230761;
			
			// aapt resource value: 0x7f08002f
			public const int btnRight = 2131230767;
			
			// aapt resource value: 0x7f08001c
			public const int btnSave = 2131230748;
			
			// aapt resource value: 0x7f080067
			public const int btnSchool = 2131230823;
			
			// aapt resource value: 0x7f08000f
			public const int btnSearch = 2131230735;
			
			// aapt resource value: 0x7f08003b
			public const int btnTab1 = 2131230779;
			
			// aapt resource value: 0x7f08003c
			public const int btnTab2 = 2131230780;
			
			// aapt resource value: 0x7f08003d
			public const int btnTab3 = 2131230781;
			
			// aapt resource value: 0x7f08003e
			public const int btnTab4 = 2131230782;
			
			// aapt resource value: 0x7f080015
			public const int btnType = 2131230741;
			
			// aapt resource value: 0x7f080080
			public const int btnUp = 2131230848;
			
			// aapt resource value: 0x7f080081
			public const int cal_main = 2131230849;
			
			// aapt resource value: 0x7f080082
			public const int Caption = 2131230850;
			
			// aapt resource value: 0x7f080083
			public const int CheckBoxChecked = 2131230851;
			
			// aapt resource value: 0x7f080084
			public const int Checked = 2131230852;
			
			// aapt resource value: 0x7f080004
			public const int choice = 2131230724;
			
			// aapt resource value: 0x7f080085
			public const int completeView = 2131230853;
			
			// aapt resource value: 0x7f080086
			public const int ConfirmPassword = 2131230854;
			
			// aapt resource value: 0x7f080087
			public const int Container = 2131230855;
			
			// aapt resource value: 0x7f08001a
			public const int container = 2131230746;
			
			// aapt resource value: 0x7f080088
			public const int Content = 2131230856;
			
			// aapt resource value: 0x7f080045
			public const int content = 2131230789;
			
			// aapt resource value: 0x7f080089
			public const int CookbookLayout = 2131230857;
			
			// aapt resource value: 0x7f08008a
			public const int Date = 2131230858;
			
			// aapt resource value: 0x7f08008b
			public const int DateLayout = 2131230859;
			
			// aapt resource value: 0x7f080005
			public const int dismiss = 2131230725;
			
			// aapt resource value: 0x7f08008c
			public const int Email = 2131230860;
			
			// aapt resource value: 0x7f08008d
			public const int FeedingLayout = 2131230861;
			
			// aapt resource value: 0x7f08008e
			public const int FeedingReadyListView = 2131230862;
			
			// aapt resource value: 0x7f08008f
			public const int Frame = 2131230863;
			
			// aapt resource value: 0x7f08002c
			public const int frame = 2131230764;
			
			// aapt resource value: 0x7f080090
			public const int FrameFragment_Frame = 2131230864;
			
			// aapt resource value: 0x7f080091
			public const int FrameFragment_Left = 2131230865;
			
			// aapt resource value: 0x7f080092
			public const int FrameFragment_Right = 2131230866;
			
			// aapt resource value: 0x7f080043
			public const int front = 2131230787;
			
			// aapt resource value: 0x7f080093
			public const int Gender = 2131230867;
			
			// aapt resource value: 0x7f080094
			public const int GenderView = 2131230868;
			
			// aapt resource value: 0x7f080095
			public const int GoodsLayout = 2131230869;
			
			// aapt resource value: 0x7f080096
			public const int GridView = 2131230870;
			
			// aapt resource value: 0x7f08002b
			public const int gridview = 2131230763;
			
			// aapt resource value: 0x7f080097
			public const int Icon = 2131230871;
			
			// aapt resource value: 0x7f080098
			public const int Image = 2131230872;
			
			// aapt resource value: 0x7f080099
			public const int img = 2131230873;
			
			// aapt resource value: 0x7f08009a
			public const int img_left = 2131230874;
			
			// aapt resource value: 0x7f08009b
			public const int img_right = 2131230875;
			
			// aapt resource value: 0x7f08009c
			public const int imgChecked = 2131230876;
			
			// aapt resource value: 0x7f08009d
			public const int imgSend = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public const int info = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public const int ivChecked = 2131230879;
			
			// aapt resource value: 0x7f080009
			public const int ivLeft = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int ivRight = 2131230730;
			
			// aapt resource value: 0x7f0800a0
			public const int Layout = 2131230880;
			
			// aapt resource value: 0x7f0800a1
			public const int layout0 = 2131230881;
			
			// aapt resource value: 0x7f0800a2
			public const int layout4 = 2131230882;
			
			// aapt resource value: 0x7f0800a3
			public const int layout_report = 2131230883;
			
			// aapt resource value: 0x7f0800a4
			public const int layoutArea1 = 2131230884;
			
			// aapt resource value: 0x7f0800a5
			public const int layoutArea2 = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public const int layoutArea3 = 2131230886;
			
			// aapt resource value: 0x7f0800a7
			public const int layoutMode = 2131230887;
			
			// aapt resource value: 0x7f0800a8
			public const int layoutType = 2131230888;
			
			// aapt resource value: 0x7f0800a9
			public const int lblCancel = 2131230889;
			
			// aapt resource value: 0x7f0800aa
			public const int lblOk = 2131230890;
			
			// aapt resource value: 0x7f0800ab
			public const int Left = 2131230891;
			
			// aapt resource value: 0x7f080001
			public const int left = 2131230721;
			
			// aapt resource value: 0x7f0800ac
			public const int LibraryLayout = 2131230892;
			
			// aapt resource value: 0x7f0800ad
			public const int List = 2131230893;
			
			// aapt resource value: 0x7f0800ae
			public const int ListItemCaption = 2131230894;
			
			// aapt resource value: 0x7f0800af
			public const int ListItemValue = 2131230895;
			
			// aapt resource value: 0x7f0800b0
			public const int ListView = 2131230896;
			
			// aapt resource value: 0x7f080007
			public const int listview = 2131230727;
			
			// aapt resource value: 0x7f0800b1
			public const int listView1 = 2131230897;
			
			// aapt resource value: 0x7f08005c
			public const int listview1 = 2131230812;
			
			// aapt resource value: 0x7f08005e
			public const int listview2 = 2131230814;
			
			// aapt resource value: 0x7f0800b2
			public const int llClose = 2131230898;
			
			// aapt resource value: 0x7f0800b3
			public const int llComplete = 2131230899;
			
			// aapt resource value: 0x7f0800b4
			public const int llMode = 2131230900;
			
			// aapt resource value: 0x7f0800b5
			public const int llType = 2131230901;
			
			// aapt resource value: 0x7f0800b6
			public const int Logoff = 2131230902;
			
			// aapt resource value: 0x7f080032
			public const int mainBtnLine1 = 2131230770;
			
			// aapt resource value: 0x7f080036
			public const int mainBtnLine2 = 2131230774;
			
			// aapt resource value: 0x7f0800b7
			public const int MainListView = 2131230903;
			
			// aapt resource value: 0x7f0800f0
			public const int MainRadioGroup = 2131230960;
			
			// aapt resource value: 0x7f0800b8
			public const int MainRefresher = 2131230904;
			
			// aapt resource value: 0x7f0800b9
			public const int MessageFeedback = 2131230905;
			
			// aapt resource value: 0x7f0800ba
			public const int Mobile = 2131230906;
			
			// aapt resource value: 0x7f0800bb
			public const int Mode = 2131230907;
			
			// aapt resource value: 0x7f0800bc
			public const int ModeLayout = 2131230908;
			
			// aapt resource value: 0x7f0800bd
			public const int Name = 2131230909;
			
			// aapt resource value: 0x7f0800be
			public const int name = 2131230910;
			
			// aapt resource value: 0x7f0800bf
			public const int NextLayout = 2131230911;
			
			// aapt resource value: 0x7f080002
			public const int none = 2131230722;
			
			// aapt resource value: 0x7f0800c0
			public const int Number = 2131230912;
			
			// aapt resource value: 0x7f0800c1
			public const int OldPassword = 2131230913;
			
			// aapt resource value: 0x7f0800c2
			public const int Password = 2131230914;
			
			// aapt resource value: 0x7f0800c3
			public const int PasswordView = 2131230915;
			
			// aapt resource value: 0x7f0800c4
			public const int PersonLayout = 2131230916;
			
			// aapt resource value: 0x7f0800c5
			public const int Price = 2131230917;
			
			// aapt resource value: 0x7f0800c6
			public const int price = 2131230918;
			
			// aapt resource value: 0x7f0800c7
			public const int radFilter1 = 2131230919;
			
			// aapt resource value: 0x7f0800c8
			public const int radFilter2 = 2131230920;
			
			// aapt resource value: 0x7f0800c9
			public const int RadioCanteen = 2131230921;
			
			// aapt resource value: 0x7f0800ef
			public const int RadioCookbook = 2131230959;
			
			// aapt resource value: 0x7f0800ee
			public const int RadioHome = 2131230958;
			
			// aapt resource value: 0x7f0800ca
			public const int RadioMe = 2131230922;
			
			// aapt resource value: 0x7f0800cb
			public const int Refresher = 2131230923;
			
			// aapt resource value: 0x7f08000c
			public const int refresher = 2131230732;
			
			// aapt resource value: 0x7f08005b
			public const int refresher1 = 2131230811;
			
			// aapt resource value: 0x7f08005d
			public const int refresher2 = 2131230813;
			
			// aapt resource value: 0x7f0800cc
			public const int Reported = 2131230924;
			
			// aapt resource value: 0x7f080006
			public const int reveal = 2131230726;
			
			// aapt resource value: 0x7f0800cd
			public const int rgFilter = 2131230925;
			
			// aapt resource value: 0x7f0800ce
			public const int Right = 2131230926;
			
			// aapt resource value: 0x7f080003
			public const int right = 2131230723;
			
			// aapt resource value: 0x7f0800cf
			public const int Save = 2131230927;
			
			// aapt resource value: 0x7f0800d0
			public const int School = 2131230928;
			
			// aapt resource value: 0x7f0800d1
			public const int Scrollview = 2131230929;
			
			// aapt resource value: 0x7f080027
			public const int scrollview = 2131230759;
			
			// aapt resource value: 0x7f0800d2
			public const int SearchBar = 2131230930;
			
			// aapt resource value: 0x7f08000d
			public const int searchBar = 2131230733;
			
			// aapt resource value: 0x7f0800d3
			public const int searchButton = 2131230931;
			
			// aapt resource value: 0x7f0800d4
			public const int swiperefreshLayout1 = 2131230932;
			
			// aapt resource value: 0x7f080058
			public const int tab1 = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int tab2 = 2131230809;
			
			// aapt resource value: 0x7f080055
			public const int tabContent = 2131230805;
			
			// aapt resource value: 0x7f08003a
			public const int tabs = 2131230778;
			
			// aapt resource value: 0x7f0800d5
			public const int Tel = 2131230933;
			
			// aapt resource value: 0x7f08000b
			public const int tlCanlendar = 2131230731;
			
			// aapt resource value: 0x7f0800d6
			public const int Toolbar = 2131230934;
			
			// aapt resource value: 0x7f0800d7
			public const int tv_title_cal = 2131230935;
			
			// aapt resource value: 0x7f080008
			public const int tvYearMonth = 2131230728;
			
			// aapt resource value: 0x7f0800d8
			public const int txt_content = 2131230936;
			
			// aapt resource value: 0x7f0800d9
			public const int txt_image = 2131230937;
			
			// aapt resource value: 0x7f0800da
			public const int txt_name = 2131230938;
			
			// aapt resource value: 0x7f0800db
			public const int txt_price = 2131230939;
			
			// aapt resource value: 0x7f0800dc
			public const int txt_price_qty = 2131230940;
			
			// aapt resource value: 0x7f0800dd
			public const int txt_price_unit = 2131230941;
			
			// aapt resource value: 0x7f0800de
			public const int txt_purchase = 2131230942;
			
			// aapt resource value: 0x7f0800df
			public const int txt_qty = 2131230943;
			
			// aapt resource value: 0x7f0800e0
			public const int txt_replycontent = 2131230944;
			
			// aapt resource value: 0x7f0800e1
			public const int txt_title = 2131230945;
			
			// aapt resource value: 0x7f0800e2
			public const int txt_type = 2131230946;
			
			// aapt resource value: 0x7f0800e3
			public const int txt_unit = 2131230947;
			
			// aapt resource value: 0x7f0800e4
			public const int txt_weight_qty = 2131230948;
			
			// aapt resource value: 0x7f0800e5
			public const int txt_weight_unit = 2131230949;
			
			// aapt resource value: 0x7f080052
			public const int txtAccount = 2131230802;
			
			// aapt resource value: 0x7f08006b
			public const int txtArea1 = 2131230827;
			
			// aapt resource value: 0x7f08006d
			public const int txtArea2 = 2131230829;
			
			// aapt resource value: 0x7f08006f
			public const int txtArea3 = 2131230831;
			
			// aapt resource value: 0x7f08004f
			public const int txtAuditMemo = 2131230799;
			
			// aapt resource value: 0x7f08004b
			public const int txtAuditName = 2131230795;
			
			// aapt resource value: 0x7f080031
			public const int txtAvatar = 2131230769;
			
			// aapt resource value: 0x7f080018
			public const int txtBrand = 2131230744;
			
			// aapt resource value: 0x7f0800e6
			public const int txtCalendarSelect = 2131230950;
			
			// aapt resource value: 0x7f08002e
			public const int txtCaption = 2131230766;
			
			// aapt resource value: 0x7f080042
			public const int txtChecked = 2131230786;
			
			// aapt resource value: 0x7f080061
			public const int txtConfirmPassword = 2131230817;
			
			// aapt resource value: 0x7f08001e
			public const int txtContent = 2131230750;
			
			// aapt resource value: 0x7f080023
			public const int txtDate = 2131230755;
			
			// aapt resource value: 0x7f080066
			public const int txtEmail = 2131230822;
			
			// aapt resource value: 0x7f080025
			public const int txtEndDate = 2131230757;
			
			// aapt resource value: 0x7f0800e7
			public const int txtFeedingImg = 2131230951;
			
			// aapt resource value: 0x7f08004c
			public const int txtFoodMethod = 2131230796;
			
			// aapt resource value: 0x7f08004d
			public const int txtFoodType = 2131230797;
			
			// aapt resource value: 0x7f080063
			public const int txtGender = 2131230819;
			
			// aapt resource value: 0x7f08001b
			public const int txtImage = 2131230747;
			
			// aapt resource value: 0x7f08000e
			public const int txtKeyword = 2131230734;
			
			// aapt resource value: 0x7f080065
			public const int txtMobile = 2131230821;
			
			// aapt resource value: 0x7f080014
			public const int txtMode = 2131230740;
			
			// aapt resource value: 0x7f0800e8
			public const int txtModeSelect = 2131230952;
			
			// aapt resource value: 0x7f080017
			public const int txtName = 2131230743;
			
			// aapt resource value: 0x7f0800e9
			public const int txtNext = 2131230953;
			
			// aapt resource value: 0x7f08002a
			public const int txtNumber = 2131230762;
			
			// aapt resource value: 0x7f080060
			public const int txtOldPassword = 2131230816;
			
			// aapt resource value: 0x7f080053
			public const int txtPassword = 2131230803;
			
			// aapt resource value: 0x7f08004e
			public const int txtPeopleQty = 2131230798;
			
			// aapt resource value: 0x7f080044
			public const int txtPrice = 2131230788;
			
			// aapt resource value: 0x7f080048
			public const int txtPriceUnit = 2131230792;
			
			// aapt resource value: 0x7f080057
			public const int txtPurchase = 2131230807;
			
			// aapt resource value: 0x7f080047
			public const int txtReply = 2131230791;
			
			// aapt resource value: 0x7f080020
			public const int txtReplyContent = 2131230752;
			
			// aapt resource value: 0x7f080070
			public const int txtStudents = 2131230832;
			
			// aapt resource value: 0x7f080064
			public const int txtTel = 2131230820;
			
			// aapt resource value: 0x7f08001d
			public const int txtTitle = 2131230749;
			
			// aapt resource value: 0x7f080016
			public const int txtType = 2131230742;
			
			// aapt resource value: 0x7f0800ea
			public const int txtTypeSelect = 2131230954;
			
			// aapt resource value: 0x7f080050
			public const int txtUnit = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int txtValue = 2131230801;
			
			// aapt resource value: 0x7f08004a
			public const int txtWeight = 2131230794;
			
			// aapt resource value: 0x7f080049
			public const int txtWeightUnit = 2131230793;
			
			// aapt resource value: 0x7f0800eb
			public const int Type = 2131230955;
			
			// aapt resource value: 0x7f0800ec
			public const int TypeLayout = 2131230956;
			
			// aapt resource value: 0x7f08005a
			public const int viewFlipper = 2131230810;
			
			// aapt resource value: 0x7f080040
			public const int viewgroup = 2131230784;
			
			// aapt resource value: 0x7f08003f
			public const int viewpager = 2131230783;
			
			// aapt resource value: 0x7f080041
			public const int webview = 2131230785;
			
			// aapt resource value: 0x7f0800ed
			public const int WeightUnit = 2131230957;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Area = 2130903040;
			
			// aapt resource value: 0x7f030036
			public const int AreaActivity = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int AreaItem = 2130903095;
			
			// aapt resource value: 0x7f030001
			public const int Calendar = 2130903041;
			
			// aapt resource value: 0x7f030038
			public const int CheckBoxListItem = 2130903096;
			
			// aapt resource value: 0x7f030002
			public const int ClaimLocation = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Cookbook = 2130903043;
			
			// aapt resource value: 0x7f030039
			public const int Cookbook_Item = 2130903097;
			
			// aapt resource value: 0x7f030004
			public const int CookbookChecked = 2130903044;
			
			// aapt resource value: 0x7f03003a
			public const int cookbookCheckedItemLayout = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int cookbookCheckedLayout = 2130903099;
			
			// aapt resource value: 0x7f030005
			public const int CookbookEdit = 2130903045;
			
			// aapt resource value: 0x7f03003c
			public const int cookbookEditLayout = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int cookbookEditMentryLayout = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int CookbookFragment = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int CookbookItem = 2130903103;
			
			// aapt resource value: 0x7f030006
			public const int Feedback = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int FeedbackView = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Feeding = 2130903048;
			
			// aapt resource value: 0x7f030040
			public const int feeding_company = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int feeding_company_cell = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int feeding_company_item = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int feeding_mode = 2130903107;
			
			// aapt resource value: 0x7f030009
			public const int FeedingBlank = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int FeedingCanteen = 2130903050;
			
			// aapt resource value: 0x7f030044
			public const int FeedingCanteenCookbookMaterialRow = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int FeedingCanteenCookbookRow = 2130903109;
			
			// aapt resource value: 0x7f03000b
			public const int FeedingCompany = 2130903051;
			
			// aapt resource value: 0x7f030046
			public const int FeedingFragment = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int FeedingFragmentItem = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int FeedingImageItem = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int FeedingListItem = 2130903113;
			
			// aapt resource value: 0x7f03000c
			public const int FeedingMode = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int FeedingPurchase = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int FeedingReport = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int FeedingType = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int Frame = 2130903056;
			
			// aapt resource value: 0x7f03004a
			public const int FrameFragment = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int FrameLayout = 2130903115;
			
			// aapt resource value: 0x7f030011
			public const int GridView_ImageView = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int Header = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int Home = 2130903059;
			
			// aapt resource value: 0x7f03004c
			public const int HomeFragment = 2130903116;
			
			// aapt resource value: 0x7f030014
			public const int ImageSwitch = 2130903060;
			
			// aapt resource value: 0x7f03004d
			public const int InformationImageItem = 2130903117;
			
			// aapt resource value: 0x7f030015
			public const int Library = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int LibraryType = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int LibraryView = 2130903063;
			
			// aapt resource value: 0x7f03004e
			public const int ListView = 2130903118;
			
			// aapt resource value: 0x7f030018
			public const int ListView_Checked = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int ListView_Cookbook = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int ListView_CookbookChecked = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int ListView_CookbookDisplay = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int ListView_Feedback = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int ListView_Feeding = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int ListView_FeedingCanteen = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int ListView_FeedingCanteenMaterial = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int ListView_FeedingCompany = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int ListView_FeedingCompanyMaterial = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int ListView_FeedingPurchase = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int ListView_FeedingV2 = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int ListView_Material = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int ListView_MaterialChecked = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int ListView_MaterialDisplay = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int ListView_Message = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int ListView_Simple = 2130903080;
			
			// aapt resource value: 0x7f03004f
			public const int ListViewRefresh = 2130903119;
			
			// aapt resource value: 0x7f030029
			public const int Loading = 2130903081;
			
			// aapt resource value: 0x7f030050
			public const int LoadingDialog = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int LocationListItem = 2130903121;
			
			// aapt resource value: 0x7f03002a
			public const int Login = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int Main = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int Material = 2130903084;
			
			// aapt resource value: 0x7f030052
			public const int material = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int material_item = 2130903123;
			
			// aapt resource value: 0x7f03002d
			public const int MaterialChecked = 2130903085;
			
			// aapt resource value: 0x7f030054
			public const int MaterialCheckedListItem = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int MaterialCheckedPage = 2130903125;
			
			// aapt resource value: 0x7f03002e
			public const int MaterialEdit = 2130903086;
			
			// aapt resource value: 0x7f030056
			public const int MaterialListItem = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int MaterialPage = 2130903127;
			
			// aapt resource value: 0x7f03002f
			public const int MessageFeedback = 2130903087;
			
			// aapt resource value: 0x7f030058
			public const int MessageFeedback_Feedback = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int MessageFeedback_Message = 2130903129;
			
			// aapt resource value: 0x7f030030
			public const int MessageView = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int Parameter = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Password = 2130903090;
			
			// aapt resource value: 0x7f03005a
			public const int PasswordActivity = 2130903130;
			
			// aapt resource value: 0x7f030033
			public const int Profile = 2130903091;
			
			// aapt resource value: 0x7f03005b
			public const int ProfileActivity = 2130903131;
			
			// aapt resource value: 0x7f030034
			public const int School = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int Setting = 2130903093;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7f0a0000
			public const int actionbar_search = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int FeedingAbsent = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int FeedingAddTrue = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int FeedingFalse = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int FeedingTrue = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int FeedingUnSet = 2131361797;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f060001
			public const int ApkServerPath = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int Version = 2131099648;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f070000
			public const int Launcher = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int LauncherV1 = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int Loading = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int Tab = 2131165187;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			// aapt resource value: { 0x7f010000,0x7f010001,0x7f010002,0x7f010003,0x7f010004,0x7f010005,0x7f010006,0x7f010007,0x7f010008,0x7f010009,0x7f01000a,0x7f01000b }
			public static int[] SwipeListView = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979};
			
			// aapt resource value: 8
			public const int SwipeListView_swipeActionLeft = 8;
			
			// aapt resource value: 9
			public const int SwipeListView_swipeActionRight = 9;
			
			// aapt resource value: 1
			public const int SwipeListView_swipeAnimationTime = 1;
			
			// aapt resource value: 6
			public const int SwipeListView_swipeBackView = 6;
			
			// aapt resource value: 4
			public const int SwipeListView_swipeCloseAllItemsWhenMoveList = 4;
			
			// aapt resource value: 10
			public const int SwipeListView_swipeDrawableChecked = 10;
			
			// aapt resource value: 11
			public const int SwipeListView_swipeDrawableUnchecked = 11;
			
			// aapt resource value: 5
			public const int SwipeListView_swipeFrontView = 5;
			
			// aapt resource value: 7
			public const int SwipeListView_swipeMode = 7;
			
			// aapt resource value: 2
			public const int SwipeListView_swipeOffsetLeft = 2;
			
			// aapt resource value: 3
			public const int SwipeListView_swipeOffsetRight = 3;
			
			// aapt resource value: 0
			public const int SwipeListView_swipeOpenOnLongPress = 0;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
