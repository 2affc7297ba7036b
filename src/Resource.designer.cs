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
			
			// aapt resource value: 0x7f040000
			public const int hidden = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int in_from_left = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int in_from_right = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int out_to_left = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int out_to_right = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int show = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int stay = 2130968582;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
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
			
			// aapt resource value: 0x7f020012
			public const int Feeding_Off = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int Feeding_On = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int Home = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int Home_Off = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int Home_On = 2130837526;
			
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
			
			// aapt resource value: 0x7f080004
			public const int choice = 2131230724;
			
			// aapt resource value: 0x7f08001a
			public const int container = 2131230746;
			
			// aapt resource value: 0x7f080045
			public const int content = 2131230789;
			
			// aapt resource value: 0x7f080005
			public const int dismiss = 2131230725;
			
			// aapt resource value: 0x7f08002c
			public const int frame = 2131230764;
			
			// aapt resource value: 0x7f080043
			public const int front = 2131230787;
			
			// aapt resource value: 0x7f08002b
			public const int gridview = 2131230763;
			
			// aapt resource value: 0x7f080009
			public const int ivLeft = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int ivRight = 2131230730;
			
			// aapt resource value: 0x7f080001
			public const int left = 2131230721;
			
			// aapt resource value: 0x7f080007
			public const int listview = 2131230727;
			
			// aapt resource value: 0x7f08005c
			public const int listview1 = 2131230812;
			
			// aapt resource value: 0x7f08005e
			public const int listview2 = 2131230814;
			
			// aapt resource value: 0x7f080032
			public const int mainBtnLine1 = 2131230770;
			
			// aapt resource value: 0x7f080036
			public const int mainBtnLine2 = 2131230774;
			
			// aapt resource value: 0x7f080002
			public const int none = 2131230722;
			
			// aapt resource value: 0x7f08000c
			public const int refresher = 2131230732;
			
			// aapt resource value: 0x7f08005b
			public const int refresher1 = 2131230811;
			
			// aapt resource value: 0x7f08005d
			public const int refresher2 = 2131230813;
			
			// aapt resource value: 0x7f080006
			public const int reveal = 2131230726;
			
			// aapt resource value: 0x7f080003
			public const int right = 2131230723;
			
			// aapt resource value: 0x7f080027
			public const int scrollview = 2131230759;
			
			// aapt resource value: 0x7f08000d
			public const int searchBar = 2131230733;
			
			// aapt resource value: 0x7f080058
			public const int tab1 = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int tab2 = 2131230809;
			
			// aapt resource value: 0x7f080055
			public const int tabContent = 2131230805;
			
			// aapt resource value: 0x7f08003a
			public const int tabs = 2131230778;
			
			// aapt resource value: 0x7f08000b
			public const int tlCanlendar = 2131230731;
			
			// aapt resource value: 0x7f080008
			public const int tvYearMonth = 2131230728;
			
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
			
			// aapt resource value: 0x7f080017
			public const int txtName = 2131230743;
			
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
			
			// aapt resource value: 0x7f080050
			public const int txtUnit = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int txtValue = 2131230801;
			
			// aapt resource value: 0x7f08004a
			public const int txtWeight = 2131230794;
			
			// aapt resource value: 0x7f080049
			public const int txtWeightUnit = 2131230793;
			
			// aapt resource value: 0x7f08005a
			public const int viewFlipper = 2131230810;
			
			// aapt resource value: 0x7f080040
			public const int viewgroup = 2131230784;
			
			// aapt resource value: 0x7f08003f
			public const int viewpager = 2131230783;
			
			// aapt resource value: 0x7f080041
			public const int webview = 2131230785;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Area = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Calendar = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int ClaimLocation = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Cookbook = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int CookbookChecked = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int CookbookEdit = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int Feedback = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int FeedbackView = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int Feeding = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int FeedingBlank = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int FeedingCanteen = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int FeedingCompany = 2130903051;
			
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
			
			// aapt resource value: 0x7f030011
			public const int GridView_ImageView = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int Header = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int Home = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int ImageSwitch = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int Library = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int LibraryType = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int LibraryView = 2130903063;
			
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
			
			// aapt resource value: 0x7f030029
			public const int Loading = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int Login = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int Main = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int Material = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int MaterialChecked = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int MaterialEdit = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int MessageFeedback = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int MessageView = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int Parameter = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Password = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int Profile = 2130903091;
			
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
		
		public partial class String {
			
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
