/// <summary>
/// Holds the game protocol's numbers as compile-time constants: size limits and array lengths for
/// message payloads, and a 16-bit code for each message. Each code is a base plus an offset or a
/// bare literal; the bases are BASE_CMD (0), EQUIP_BASE_CMD (1312), MAIL_BASE_CMD (1536),
/// PET_BASE_CMD (1696), ACHIEVEMENT_BASE_CMD (1800) and WEB_BASE_CMD (32768). Every member is
/// const, so C# copies each value into a referencing assembly when that assembly compiles, and a
/// changed number takes effect there only after a rebuild. An expression such as BASE_CMD + 21 is
/// int-typed but constant and within range, so it converts to ushort implicitly. An offset that
/// pushed a code past 65535 would fail to compile rather than wrap.
/// </summary>
public class MsgType
{
	/// <summary>
	/// The only uint member, because its ten-digit value is far above 65535, the largest number a
	/// ushort can hold.
	/// </summary>
	public const uint PROTO_VERTION = 2016061601u;

	/// <summary>
	/// One of five int-typed members, with MUXNAME_LEN, TSS_DATA_SIZE, ARRAY_SIZE_OF_CLEANBAGCACHE
	/// and ARRAY_SIZE_RECEIVE_BAG_INFO; most other limits are ushort. Arithmetic gives an int
	/// result either way, because C# promotes ushort operands to int. A const int that fits is
	/// still implicitly convertible to ushort, so these five can be used where a ushort is expected
	/// without a cast.
	/// </summary>
	public const int CLISPACE_SIZE = 64;

	/// <summary>
	/// Independent of MUXNAME_LEN (26). The two lengths differ by 4, so a buffer sized by
	/// MUXNAME_LEN cannot hold ACCOUNT_LEN characters, and the constants must not be swapped when
	/// sizing fields.
	/// </summary>
	public const ushort ACCOUNT_LEN = 30;

	public const int MUXNAME_LEN = 26;

	/// <summary>
	/// With a zero base, BASE_CMD + n is simply n. The plain codes therefore share one numbering
	/// with the bare literal codes further down (810 to 812, 901 to 917), and a new BASE_CMD offset
	/// must avoid those literals.
	/// </summary>
	public const ushort BASE_CMD = 0;

	/// <summary>
	/// The block bases chain: each one adds a fixed span to the previous base. Changing one span
	/// moves every later base and every code built on it. Worked: 0 + 1312 = 1312 here, then 1312 +
	/// 224 = 1536 for mail, 1536 + 160 = 1696 for pet, and 1696 + 104 = 1800 for achievement.
	/// </summary>
	public const ushort EQUIP_BASE_CMD = BASE_CMD + 1312;

	/// <summary>
	/// The 224-wide equip span runs from 1312 to 1535. Equip codes use only offsets +3 to +31 (1315
	/// to 1343). The BASE_CMD codes 1400 to 1433 also fall inside this span, at EQUIP_BASE_CMD + 88
	/// to + 121, so new equip offsets must stay clear of those values.
	/// </summary>
	public const ushort MAIL_BASE_CMD = EQUIP_BASE_CMD + 224;

	/// <summary>
	/// The mail span runs from 1536 to 1695, and mail codes reach only + 26 (1562). CG_INITCOMM_RSA
	/// and GC_INITCOMM_RSA are written as BASE_CMD + 1572 and + 1573, which puts them inside this
	/// span at MAIL_BASE_CMD + 36 and + 37.
	/// </summary>
	public const ushort PET_BASE_CMD = MAIL_BASE_CMD + 160;

	/// <summary>
	/// The pet span is 104 wide, yet pet codes run up to PET_BASE_CMD + 104, so
	/// GC_MOBILE_VIP_PICK_REWARD_RST equals 1800, the same number as this base. Achievement codes
	/// begin at + 1 (1801), so no two named codes end up with that value.
	/// </summary>
	public const ushort ACHIEVEMENT_BASE_CMD = PET_BASE_CMD + 104;

	/// <summary>
	/// 32768 is 2^15, the midpoint of the ushort range. The WA_/AW_ codes built on it run from
	/// 32769 to 32879. A check such as code &gt;= WEB_BASE_CMD does not single them out, because
	/// the ACHIEVEMENT_BASE_CMD + 32792 group (34592 to 34602) and the UDP literals (39028 to
	/// 39321) lie above them.
	/// </summary>
	public const ushort WEB_BASE_CMD = 32768;

	/// <summary>
	/// 256 is one more than the largest value a single byte can hold (255), so any count or length
	/// field that must carry this size needs at least 16 bits.
	/// </summary>
	public const int TSS_DATA_SIZE = 256;

	public const ushort PLAYER_ROLENUM_NEW = 5;

	/// <summary>
	/// PASSIVE_SKILL_NUM and INITIATIVE_SKILL_NUM are equal at 6 but are separate constants.
	/// Editing one does not resize arrays sized by the other, and a length covering both kinds
	/// would be 6 + 6 = 12.
	/// </summary>
	public const ushort PASSIVE_SKILL_NUM = 6;

	public const ushort INITIATIVE_SKILL_NUM = 6;

	public const ushort MAX_BUFF_NUM = 16;

	/// <summary>
	/// The union limits below are separate numbers, none derived from another. UNION_FIGHT_SIZE
	/// (18) happens to equal 6 × UNION_FIGHT_ROLE_SIZE_OF_UNION (3), but only by value, so changing
	/// one leaves the other as it is.
	/// </summary>
	public const ushort UNION_FIGHTING_RANK_ARR_SIZE = 5;

	public const ushort UNION_LIST_ARR_SIZE = 3;

	public const ushort UNION_APPLY_LIST_ARR_SIZE = 9;

	/// <summary>
	/// The member-list page (10) is larger than the apply-list page (9) and the union-list page
	/// (3), so buffers shared between these lists must be sized by the largest of the three.
	/// </summary>
	public const ushort UNION_MEMBER_LIST_ARR_SIZE = 10;

	public const ushort UNION_SHOPITEM_ARR_SIZE = 6;

	public const ushort UNION_MANOR_SIZE = 9;

	public const ushort UNION_FIGHT_SIZE = 18;

	public const ushort UNION_FIGHT_ROLE_SIZE_OF_UNION = 3;

	public const ushort UNION_BOSS_FASTEST_KILL_INFO_SIZE = 10;

	/// <summary>
	/// FIGHTROLE_INFO_ARR_SIZE matches PASSIVE_SKILL_NUM and INITIATIVE_SKILL_NUM at 6 by value
	/// only. It is not linked to them, so each must be changed on its own.
	/// </summary>
	public const ushort FIGHTROLE_INFO_ARR_SIZE = 6;

	public const ushort WORLD_BOSS_MAX_COUNT = 5;

	public const ushort EFFECTMSG_ARRAY_SIZE = 9;

	/// <summary>
	/// The four Golden Hall counts are 3, 4, 3 and 10. The damage ranking and the kill ranking have
	/// different lengths (3 and 4), so a loop over either one must use that array's own constant.
	/// </summary>
	public const ushort GOLDENHALL_PLAYRANK_DMG_NUM = 3;

	public const ushort GOLDENHALL_PLAYRANK_KILL_NUM = 4;

	public const ushort GOLDENHALL_UNIONRANK_NUM = 3;

	public const ushort GOLDENHALL_THUNDER_DMG_NUM = 10;

	/// <summary>
	/// With pages of this size, n mails need (n + 24) / 25 pages in integer division. For example,
	/// 60 mails give 84 / 25 = 3 pages, and the last page holds 60 − 50 = 10.
	/// </summary>
	public const ushort MAIL_COUNT_PER_PAGE = 25;

	public const ushort TOWER_NUM = 150;

	/// <summary>
	/// 150 towers sent in groups of 25 divide evenly into 150 / 25 = 6 groups. If TOWER_NUM is
	/// changed to a value that is not a multiple of 25, the last group is partial, and a count
	/// computed as TOWER_NUM / 25 would leave it out.
	/// </summary>
	public const ushort SEND_TOWER_PACKBAGNUM = 25;

	public const ushort CONSIGNMENT_SHOP_MAX_NUM = 8;

	/// <summary>
	/// Typed uint rather than ushort because 86400 is above 65535, the ushort maximum; a ushort
	/// literal of this size would not compile.
	/// </summary>
	public const uint CONSIGNMENT_ITEM_ON_MAX_TIME = 86400u;

	/// <summary>
	/// The shop count, the grid maximum and the grid default all equal 8 here. They are separate
	/// constants, so raising the grid maximum does not change the default or the shop count.
	/// </summary>
	public const ushort CONSIGNMENT_GRID_MAX_NUM = 8;

	public const ushort CONSIGNMENT_GRID_DEFAULT_NUM = 8;

	public const ushort CONSIGNMENT_IIEM_MIN_PRICE = 2;

	public const ushort PET_MAX_NUM = 30;

	/// <summary>
	/// PET_FINGHTING_MAX_NUM (3) and PET_MAX_NUM (30) are independent values. The first is not
	/// derived from the second, so resizing the pet collection leaves the fighting count at 3.
	/// </summary>
	public const ushort PET_FINGHTING_MAX_NUM = 3;

	public const ushort PET_EVOLUTION_MAX_LEVEL = 12;

	public const ushort PET_SOUL_MAX_TYPE_NUM = 3;

	/// <summary>
	/// PET_SOUL_FRAGMENT_MAX_NUM (12) and PET_SOUL_MAX_FRAGMENT_NUM (5, two lines down) have almost
	/// the same name but different values. Using one in place of the other changes an array length
	/// between 12 and 5, so check which one a payload is sized by.
	/// </summary>
	public const ushort PET_SOUL_FRAGMENT_MAX_NUM = 12;

	public const ushort PET_SKILL_MAX_NUM = 3;

	public const ushort PET_SOUL_MAX_FRAGMENT_NUM = 5;

	public const ushort PET_SOUL_PLUNDER_MATCH_ROLE_NUM = 3;

	public const ushort PET_SOUL_DRAW_MAX_NUM = 10;

	public const ushort PET_SOUL_PLUNDER_MAX_NUM = 5;

	public const ushort PET_PLUNDER_TARGET_LEVEL_INTERVAL = 5;

	/// <summary>
	/// Equal to PET_MAX_NUM (30) by value only. The list length and the pet cap change
	/// independently.
	/// </summary>
	public const ushort PET_REVERGE_LIST_MAX_NUM = 30;

	public const ushort WING_RANK_MAX_NUM = 20;

	public const ushort WING_LEVEL_MAX_NUM = 10;

	/// <summary>
	/// A rank list of QUALIFYING_RANK_LIST_SIZE (100) in pages of 5 gives 100 / 5 = 20 pages with
	/// nothing left over. The challenge-record page size two lines down is a separate constant with
	/// the same value.
	/// </summary>
	public const ushort QUALIFYING_RANK_LIST_NUM_PER_PAGE = 5;

	public const ushort QUALIFYING_CHALLENGE_RECORD_NUM_PER_PAGE = 5;

	public const ushort QUALIFYING_MATCH_TARGET_NUM = 3;

	public const ushort QUALIFYING_RANK_LIST_SIZE = 100;

	/// <summary>
	/// The default and reset challenge counts are both 10 but are declared apart, so changing the
	/// starting count does not change the count restored by a reset.
	/// </summary>
	public const ushort QUALIFYING_DEFAULT_CHALLENGE_NUM = 10;

	public const ushort QUALIFYING_RESET_CHALLENGE_NUM = 10;

	public const ushort QUALIFYING_CHALLENGE_CD = 60;

	/// <summary>
	/// QUALIFYING_RESET_CHALLENGE_CD_COST_NUM (50) is ten times
	/// QUALIFYING_RESET_CHALLENGE_LEFT_COUNT_COSY_NUM (5) by value only. Each cost is set on its
	/// own, and the names are used as they stand.
	/// </summary>
	public const ushort QUALIFYING_RESET_CHALLENGE_CD_COST_NUM = 50;

	public const ushort QUALIFYING_RESET_CHALLENGE_LEFT_COUNT_COSY_NUM = 5;

	public const ushort QUALIFYING_PRAY_CD_TIME = 300;

	/// <summary>
	/// The minimum equip level and the skill threshold are both 5, while the attribute threshold
	/// (7) is higher. If these are compared with &gt;=, a level-6 value passes both thresholds of 5
	/// but not the 7.
	/// </summary>
	public const ushort EQUIP_GATHER_MIN_EQUIP_LEVEL = 5;

	public const ushort EQUIP_GATHER_HAVE_ATTR_EQUIP_LEVEL = 7;

	public const ushort EQUIP_GATHER_HAVE_SKILL_EQUIP_LEVEL = 5;

	/// <summary>
	/// 20 sets of at most 5 equips bound the total at 20 × 5 = 100 equip entries. The per-set
	/// attribute cap (7) and skill cap (9) do not depend on the equip count. EQUIP_GATHER_MAX_STAR,
	/// declared further down, matches the skill cap at 9 by value only.
	/// </summary>
	public const ushort EQUIP_GATHER_MAX_SETS = 20;

	public const ushort EQUIP_GATHER_MAX_EQUIPS_PER_SET = 5;

	public const ushort EQUIP_GATHER_MAX_ATTR_PER_SET = 7;

	public const ushort EQUIP_GATHER_MAX_SKILL_PER_SET = 9;

	/// <summary>
	/// The fighting and level rank lists hold 100 entries each, and the union rank list holds 50.
	/// All three are separate constants, so resizing one list leaves the other two unchanged.
	/// </summary>
	public const ushort FIGHTING_RANK_LIST_SIZE = 100;

	public const ushort LEVEL_RANK_LIST_SIZE = 100;

	public const ushort UNION_RANK_LIST_SIZE = 50;

	public const ushort MAX_DROPAWARD_NUM = 20;

	/// <summary>
	/// Minimum 6 and maximum 13 bound a range of 13 − 6 + 1 = 8 levels when both ends count. Code
	/// that treats the maximum as exclusive covers only 7.
	/// </summary>
	public const ushort ITEM_UP_REWARD_MIN_LEVEL = 6;

	public const ushort ITEM_UP_REWARD_MAX_LEVEL = 13;

	/// <summary>
	/// If VIP levels run from 0 to 20, there are 21 values, so a table indexed directly by level
	/// needs 21 entries. A table indexed from 1 needs 20.
	/// </summary>
	public const ushort VIP_MAX_LEVEL = 20;

	/// <summary>
	/// The bag (30) and the cache bag (16) have separate grid counts, covering 46 slots together.
	/// Each array must be sized by its own constant.
	/// </summary>
	public const ushort Astrology_Bag_GridNum = 30;

	public const ushort Astrology_Cache_Bag_GridNum = 16;

	public const ushort PVP_PRIZEITEMS_ARRSIZE = 3;

	/// <summary>
	/// PVP_RANKLIST_ELENUM (10) and INGROUP_PVP_RANKLIST_ELENUM (4) are separate lengths, so the
	/// two rank lists cannot share one fixed-size buffer sized by the smaller value.
	/// </summary>
	public const ushort PVP_RANKLIST_ELENUM = 10;

	public const ushort INGROUP_PVP_RANKLIST_ELENUM = 4;

	/// <summary>
	/// The only ulong member. Comparing it with a non-constant int variable is rejected by the
	/// compiler as ambiguous, so one side needs a cast. A ushort or uint operand widens to ulong
	/// without a cast.
	/// </summary>
	public const ulong TowerChallengeTimesToday = 3uL;

	public const ushort SWEEP_PRIZEITEMS_ARRSIZE = 15;

	/// <summary>
	/// ARRAY_SIZE_OF_CLEANBAGCACHE is int while SWEEP_PRIZEITEMS_ARRSIZE above is ushort, though
	/// both are 15. As constants, either converts implicitly to the other's type, because the value
	/// fits.
	/// </summary>
	public const int ARRAY_SIZE_OF_CLEANBAGCACHE = 15;

	public const int ARRAY_SIZE_RECEIVE_BAG_INFO = 11;

	public const ushort ARRAY_SIZE_OF_LEVEL_INFO = 252;

	/// <summary>
	/// 252 level entries sent 50 at a time need 6 batches: 5 full and a sixth holding 2. At the
	/// Monitor size of 40 they need 7 batches: 6 full and the last holding 12. Plain integer
	/// division (252 / 50 = 5) drops the remainder, so a batch count needs rounding up.
	/// </summary>
	public const ushort ARRAY_SIZE_OF_SEND_LEVEL_INFO = 50;

	public const ushort ARRAY_SIZE_OF_SEND_LEVEL_INFO_Monitor = 40;

	public const ushort DROPITEMS_ARRSIZE = 12;

	public const ushort UNPICKED_ITEMS_ARRSIZE = 4;

	/// <summary>
	/// GAINITEMNOTI_ARRSIZE (12) is separate from GAINITEMNOTI_ARRSIZE_IN_BAG (80) declared lower
	/// down. The two notices differ in capacity by 68 entries and must not share one array length.
	/// </summary>
	public const ushort GAINITEMNOTI_ARRSIZE = 12;

	public const ushort ARRAY_SIZE_OF_WORLD_MAP_INFO = 20;

	public const ushort SRV_NOTIMONSTERS_ARRAYSIZE = 16;

	public const ushort CLI_REPORT_ATTACKPROC_ARRAYSIZE = 16;

	public const ushort SRV_ACHIEVEMENT_ARRAY_SIZE = 1024;

	/// <summary>
	/// 1024 achievements paged 32 at a time give 1024 / 32 = 32 pages exactly. Changing either
	/// value to a non-multiple leaves a partial last page.
	/// </summary>
	public const ushort SRV_ACHIEVEMENT_PAGE_ARRAY_SIZE = 32;

	/// <summary>
	/// With a page size of 1, each page carries a single role, so the number of pages equals the
	/// number of roles.
	/// </summary>
	public const ushort ROLE_LIST_PAGE_SIZE = 1;

	public const ushort ROLE_NAME_REQUEST_LIST_SIZE = 45;

	/// <summary>
	/// 45 is not a multiple of 10. Paging the 45-entry list 10 at a time gives 4 full pages and a
	/// fifth holding 5, while integer division 45 / 10 gives 4 and drops that last page.
	/// </summary>
	public const ushort ROLE_NAME_REQUEST_LIST_PAGE_SIZE = 10;

	public const ushort FRIEND_LIST_MAX_NUM = 50;

	public const ushort FRIEND_INVITE_LIST_MAX_NUM = 50;

	/// <summary>
	/// Up to 50 friends split into arrays of 8 need 7 chunks: 6 full and the last holding 50 − 48 =
	/// 2. The invite list, at 50 in arrays of 10, splits evenly into 5.
	/// </summary>
	public const ushort FRIEND_LIST_ARR_SIZE = 8;

	public const ushort FRIEND_INVITE_LIST_ARR_SIZE = 10;

	public const ushort RECHARGE_LIST_MAX_SIZE = 13;

	public const ushort FRIST_RECHARGE_REWARD_MAX_DAYS = 3;

	/// <summary>
	/// Up to 3 reward days with up to 10 items each bound the first-recharge reward at 3 × 10 = 30
	/// items.
	/// </summary>
	public const ushort FRIST_RECHARGE_DAY_REWARD_MAX_ITEM_COUNT = 10;

	public const ushort OPERATION_ACTION_TASK_GIFT_ARR_SIZE = 6;

	/// <summary>
	/// 10000 fits comfortably in ushort (maximum 65535). Raising it above that would need a wider
	/// type, because a const ushort cannot hold a larger literal.
	/// </summary>
	public const ushort OPERATION_ACTION_TASK_ID_LIMIT = 10000;

	public const ushort CARNIVAL_MAX_TGT_TYPE_RANK = 30;

	/// <summary>
	/// CARNIVAL_MAX_TGT_TYPE_RANK (30) times CARNIVAL_MAX_RANK_ROLE_NUM (10) gives 300 entries if
	/// every type is ranked to full depth.
	/// </summary>
	public const ushort CARNIVAL_MAX_RANK_ROLE_NUM = 10;

	public const ushort BRANCH_TASK_MAX_TYPE = 30;

	public const ushort SUPPLICATION_MAX_ATTR = 50;

	public const ushort OPEN_VALUABLEBOX_MAX_ITEM_NUM = 15;

	/// <summary>
	/// OPEN_VALUABLEBOX_REFRSH_TIME (300) equals QUALIFYING_PRAY_CD_TIME by value only. The two are
	/// not linked, so changing one leaves the other as it is.
	/// </summary>
	public const ushort OPEN_VALUABLEBOX_REFRSH_TIME = 300;

    public const ushort RechangedItem_Num = 5;

    /// <summary>
    /// RechangedItemArrayNumInPlayer (100) divided by RechangedItem_Num (5) gives 20 exactly, so an
    /// array of 100 splits into 20 groups of 5 with nothing left over.
    /// </summary>
    public const ushort RechangedItemArrayNumInPlayer = 100;

    public const ushort GoldTreeRecordMaxNUM = 6;

    public const ushort RedEnvelopeArrayNumInPlayer = 40;

    public const ushort ValuableboxPaper = 20;

    public const ushort UNION_BUFF_ARRAY_SIZE = 50;

    /// <summary>
    /// Far larger than GAINITEMNOTI_ARRSIZE (12). A buffer sized by the smaller constant cannot
    /// hold this notice's 80 entries.
    /// </summary>
    public const ushort GAINITEMNOTI_ARRSIZE_IN_BAG = 80;

    /// <summary>
    /// 200 fits in ushort but exceeds the 255-minus-55 margin that a byte-sized count would leave:
    /// it is 55 below the 255 limit of a single byte, so a one-byte count can still carry it, and
    /// raising it past 255 would not.
    /// </summary>
    public const ushort MAX_ELEMENT_BAG_GRID_NUM = 200;

    public const ushort EQUIP_GATHER_MAX_STAR = 9;

    public const ushort RechargePointActivityMaxExchangeItemNum = 6;

    public const ushort TransSkillNumMax = 4;

    /// <summary>
    /// TransTgtNumMax (8) is twice TransSkillNumMax (4) by value only. Each limit is its own
    /// constant.
    /// </summary>
    public const ushort TransTgtNumMax = 8;

    /// <summary>
    /// Command codes start here. CG_ and GC_ names mostly come in pairs with consecutive values,
    /// request first. The listing is not in numeric order (21, 32, 1572, 1573, 88 ...), so finding
    /// a free code means checking every value in the class, not just the neighbouring lines.
    /// </summary>
    public const ushort GC_BUY_INTERVAL_LIMIT_MEET = BASE_CMD + 21;

    public const ushort GC_ROLEDETAIL_INFO = BASE_CMD + 32;

    /// <summary>
    /// 1572 and 1573 are written from BASE_CMD but land inside the mail span (MAIL_BASE_CMD + 36
    /// and + 37). A mail code added at those offsets would duplicate these numbers.
    /// </summary>
    public const ushort CG_INITCOMM_RSA = BASE_CMD + 1572;

    public const ushort GC_INITCOMM_RSA = BASE_CMD + 1573;

	/// <summary>
	/// Codes 88 to 93 run as three request/reply pairs (88/89, 90/91, 92/93), each reply being its
	/// request plus one.
	/// </summary>
	public const ushort CG_ACCOUNT = BASE_CMD + 88;

	public const ushort GC_RANDSTR = BASE_CMD + 89;

	public const ushort CG_CHECK_STR = BASE_CMD + 90;

	public const ushort GC_ONLINE_RST = BASE_CMD + 91;

	public const ushort CG_QUIT_GAME = BASE_CMD + 92;

	public const ushort GC_QUIT_GAME = BASE_CMD + 93;

	/// <summary>
	/// Role list and role-select codes (30, 33) sit near GC_ROLEDETAIL_INFO (32), declared above.
	/// They are grouped by number, not by position in the class.
	/// </summary>
	public const ushort GC_ROLE_LIST = BASE_CMD + 30;

	public const ushort GC_ROLESELECT_EQUIPS = BASE_CMD + 33;

	public const ushort CG_CREATE_ROLE = BASE_CMD + 134;

	public const ushort GC_CREATE_ROLE_RST = BASE_CMD + 135;

	public const ushort CG_DEL_ROLE = BASE_CMD + 136;

	public const ushort GC_DEL_ROLE_RST = BASE_CMD + 137;

	public const ushort CG_MOBILE_CLISPACE_REQ = BASE_CMD + 77;

	public const ushort GC_MOBILE_CLISPACE_RST = BASE_CMD + 78;

	public const ushort CG_MOBILE_CLISPACE_SAVE_REQ = BASE_CMD + 79;

	public const ushort GC_MOBILE_CLISPACE_SAVE_RST = BASE_CMD + 80;

	public const ushort CG_SELECT_ROLE = BASE_CMD + 6;

	public const ushort GC_SELECT_ROLE_RST = BASE_CMD + 7;

	/// <summary>
	/// A reply is not always request + 1. CG_ENTER_MAP is 3, but the GC_ENTER_MAP name below is 16,
	/// with 15, 17 and 18 taken by Golden Hall codes in between.
	/// </summary>
	public const ushort CG_ENTER_MAP = BASE_CMD + 3;

	public const ushort GC_ENTER_MAP = BASE_CMD + 16;

	public const ushort CG_OPEN_KEY = BASE_CMD + 94;

	public const ushort CG_PAY_TOKEN = BASE_CMD + 95;

	public const ushort CG_REGISTER_ACCOUNT_REQ = BASE_CMD + 96;

	public const ushort GC_REGISTER_ACCOUNT_RST = BASE_CMD + 97;

	public const ushort CG_ALTER_ACCOUNT_REQ = BASE_CMD + 98;

	public const ushort GC_ALTER_ACCOUNT_RST = BASE_CMD + 99;

	public const ushort GC_GOLDENHALL_FIGHT_END = BASE_CMD + 15;

	public const ushort CG_GOLDENHALL_INFO_REQ = BASE_CMD + 17;

	public const ushort GC_GOLDENHALL_INFO_RST = BASE_CMD + 18;

	public const ushort GC_PLAYER_APPEAR = BASE_CMD + 19;

	public const ushort GC_PLAYER_DISAPPEAR = BASE_CMD + 20;

	/// <summary>
	/// 180 to 182 are three single codes, not request/reply pairs. 180 is a GC_ code, and 181 and
	/// 182 are both CG_ codes.
	/// </summary>
	public const ushort GC_MOBILE_ERROR_VERSION = BASE_CMD + 180;

	public const ushort CG_MOBILE_GETUI_CLIENT_INFO = BASE_CMD + 181;

	public const ushort CG_RETURNTO_ROLESELECT = BASE_CMD + 182;

	/// <summary>
	/// The mobile block from 498 to 523 mostly pairs CG_ with the next GC_ value. 498 (GC_) and 517
	/// to 519 stand alone, and GC_PROPERTY_INFO (519) comes before its CG_ name (520).
	/// </summary>
	public const ushort GC_MOBILE_SRVNOTIFY = BASE_CMD + 498;

	public const ushort CG_MOBILE_CLI_NOTIFYEVENT_REQ = BASE_CMD + 499;

	public const ushort GC_MOBILE_CLI_NOTIFYEVENT_RST = BASE_CMD + 500;

	public const ushort CG_MOBILE_LOGIN = BASE_CMD + 501;

	public const ushort GC_MOBILE_LOGIN_RST = BASE_CMD + 502;

	public const ushort GC_MOBILE_PLAYER_INFO = BASE_CMD + 503;

	public const ushort GC_MOBILE_PLAYER_LEAVE = BASE_CMD + 504;

	public const ushort CG_MOBILE_MOVE_INFO = BASE_CMD + 505;

	public const ushort GC_MOBILE_MOVE_INFO = BASE_CMD + 506;

	public const ushort CG_MOBILE_ATTACK_INFO = BASE_CMD + 507;

	public const ushort GC_MOBILE_ATTACK_INFO = BASE_CMD + 508;

	public const ushort CG_MOBILE_USE_SKILL = BASE_CMD + 509;

	public const ushort GC_MOBILE_USE_SKILL = BASE_CMD + 510;

	public const ushort CG_MOBILE_HURT_INFO = BASE_CMD + 511;

	public const ushort GC_MOBILE_HURT_INFO = BASE_CMD + 512;

	public const ushort CG_MOBILE_HURT_INFO_ARRAY = BASE_CMD + 513;

	public const ushort GC_MOBILE_HURT_INFO_ARRAY = BASE_CMD + 514;

	public const ushort CG_MOBILE_INCOPY_CUSTOM_MSG = BASE_CMD + 515;

	public const ushort GC_MOBILE_INCOPY_CUSTOM_MSG = BASE_CMD + 516;

	public const ushort GC_MOBILE_AI_CTRLER = BASE_CMD + 517;

	public const ushort GC_MOBILE_COPYTEAM_INFOCHG = BASE_CMD + 518;

	public const ushort GC_PROPERTY_INFO = BASE_CMD + 519;

	public const ushort CG_PROPERTY_INFO = BASE_CMD + 520;

	public const ushort CG_MOBILE_LOCK_CHAT_LEFT_TIME_REQ = BASE_CMD + 521;

	public const ushort GC_MOBILE_LOCK_CHAT_LEFT_TIME_RST = BASE_CMD + 522;

	public const ushort GC_MOBILE_LOCK_CHAT_LEFT_TIME_CHANGE_RST = BASE_CMD + 523;

	/// <summary>
	/// 530 and 532 are lone GC_ codes. Nothing in the class takes 524 to 529 or 531.
	/// </summary>
	public const ushort GC_OBJ_EVENT_MOBILE = BASE_CMD + 530;

	public const ushort GC_PLAYER_LEVELUP = BASE_CMD + 532;

	public const ushort CG_LoginNotice = BASE_CMD + 533;

	public const ushort GC_LoginNotice = BASE_CMD + 534;

	public const ushort CG_MOBILE_Chat = BASE_CMD + 541;

	public const ushort GC_MOBILE_Chat = BASE_CMD + 542;

	public const ushort CG_MOBILE_FinishNpcChatTask = BASE_CMD + 543;

	/// <summary>
	/// Codes 597 to 625 are bag and copy codes. 597 to 599 are GC_ only, and 618 to 625 are mostly
	/// CG_ codes without a GC_ reply at the next number.
	/// </summary>
	public const ushort GC_MOBILE_RandPickEvent = BASE_CMD + 597;

	public const ushort GC_MOBILE_TimeOutPickableItems = BASE_CMD + 598;

	public const ushort GC_MOBILE_PickableItems = BASE_CMD + 599;

	public const ushort CG_MOBILE_BagRemoveItem = BASE_CMD + 600;

	public const ushort GC_MOBILE_BagRemoveItem = BASE_CMD + 601;

	public const ushort CG_MOBILE_MoveItemReq = BASE_CMD + 602;

	public const ushort GC_MOBILE_MoveItemRes = BASE_CMD + 603;

	public const ushort CG_MOBILE_UseItemReq = BASE_CMD + 604;

	public const ushort GC_MOBILE_UseItemRes = BASE_CMD + 605;

	public const ushort CG_MOBILE_CleanBag = BASE_CMD + 606;

	public const ushort GC_MOBILE_CleanBag = BASE_CMD + 607;

	public const ushort GC_MOBILE_GainItemDispNoti = BASE_CMD + 608;

	public const ushort GC_MOBILE_GainItemDispNotiInBag = BASE_CMD + 609;

	public const ushort CG_MOBILE_SendBagCleanMark = BASE_CMD + 610;

	public const ushort GC_MOBILE_SendBagCleanMark = BASE_CMD + 611;

	public const ushort CG_MOBILE_ReceiveBagMark = BASE_CMD + 612;

	public const ushort GC_MOBILE_ReceiveBagMark = BASE_CMD + 613;

	public const ushort CG_MOBILE_ReceiveBagItemList = BASE_CMD + 614;

	public const ushort GC_MOBILE_ReceiveBagItemList = BASE_CMD + 615;

	public const ushort CG_MOBILE_GetPlayerEnergy = BASE_CMD + 616;

	public const ushort GC_MOBILE_GetPlayerEnergy = BASE_CMD + 617;

	public const ushort CG_MOBILE_TestUseItemReq = BASE_CMD + 618;

	public const ushort CG_MOBILE_EnterCopyReq = BASE_CMD + 619;

	public const ushort GC_MOBILE_SwitchMap = BASE_CMD + 620;

	public const ushort CG_MOBILE_LeaveCopyReq = BASE_CMD + 621;

	public const ushort CG_MOBILE_CopyLoadingComplete = BASE_CMD + 622;

	public const ushort GC_MOBILE_CopyTimeAndStarNtf = BASE_CMD + 623;

	public const ushort CG_MOBILE_ObjectDie = BASE_CMD + 624;

	public const ushort CG_ClientPlayerInitComplete = BASE_CMD + 625;

	/// <summary>
	/// 1400 to 1433 are written from BASE_CMD but fall inside the equip span (EQUIP_BASE_CMD + 88
	/// to + 121). Equip offsets added past + 87 would collide with them.
	/// </summary>
	public const ushort CG_MOBILE_BossDie = BASE_CMD + 1400;

	public const ushort GC_MOBILE_ObjectDieRst = BASE_CMD + 1401;

	public const ushort CG_MOBILE_PlayerRebirth = BASE_CMD + 1402;

	public const ushort GC_MOBILE_PlayerRebirthRst = BASE_CMD + 1403;

	public const ushort CG_MOBILE_BossQTEResult = BASE_CMD + 1404;

	public const ushort GC_MOBILE_ObjHpMpRestore = BASE_CMD + 1405;

	public const ushort GC_MOBILE_MultiPlayerDie = BASE_CMD + 1406;

	public const ushort CG_MOBILE_RegionEndReq = BASE_CMD + 1409;

	public const ushort GC_MOBILE_RegionEndRst = BASE_CMD + 1410;

	public const ushort CG_MOBILE_KillProcedure = BASE_CMD + 1412;

	public const ushort CG_MOBILE_SkillStart = BASE_CMD + 1413;

	public const ushort GC_NewLogicCopyMonsters = BASE_CMD + 1414;

	public const ushort CG_NewLogicSkillReq = BASE_CMD + 1415;

	public const ushort GC_NewLogicSkillRst = BASE_CMD + 1416;

	public const ushort CG_NewLogicEffectReq = BASE_CMD + 1417;

	public const ushort CG_NewLogicBuffReq = BASE_CMD + 1419;

	public const ushort GC_NewLogicBuffStart = BASE_CMD + 1420;

	public const ushort GC_NewLogicObjBuffs = BASE_CMD + 1421;

	public const ushort CG_NewLogicEffectArrayReq = BASE_CMD + 1422;

	public const ushort CG_NewLogicRgnHurt = BASE_CMD + 1423;

	public const ushort GC_CopyProcDropMoneyExp = BASE_CMD + 1430;

	public const ushort CG_IncopyMoneyExpGainReq = BASE_CMD + 1431;

	public const ushort CG_IncopyKillTaskMonsterReq = BASE_CMD + 1433;

	/// <summary>
	/// 626 to 701 continue the pairing pattern. 652 (CG_TOWER_FLOORRESET, 700) and 654
	/// (GC_MOBILE_PlayerCurSkillPageInfo, 701) sit in the middle, and CG_MOBILE_UpdateMayaAttReq
	/// (699) has its GC_ name only at 800.
	/// </summary>
	public const ushort CG_MOBILE_GetPlayerLevelState = BASE_CMD + 626;

	public const ushort GC_MOBILE_GetPlayerLevelState = BASE_CMD + 627;

	public const ushort CG_MOBILE_UnlockBagGrid = BASE_CMD + 628;

	public const ushort GC_MOBILE_UnlockBagGrid = BASE_CMD + 629;

	public const ushort CG_MOBILE_AddEnergyToFull = BASE_CMD + 630;

	public const ushort GC_MOBILE_AddEnergyToFull = BASE_CMD + 631;

	public const ushort CG_MOBILE_GetPlayerAllSkillInfo = BASE_CMD + 632;

	public const ushort GC_MOBILE_GetPlayerAllSkillInfo = BASE_CMD + 633;

	public const ushort CG_MOBILE_SkillUpgrade = BASE_CMD + 634;

	public const ushort GC_MOBILE_SkillUpgrade = BASE_CMD + 635;

	public const ushort CG_MOBILE_EquipSkill = BASE_CMD + 636;

	public const ushort GC_MOBILE_EquipSkill = BASE_CMD + 637;

	public const ushort CG_MOBILE_ClearSkillPoint = BASE_CMD + 638;

	public const ushort GC_MOBILE_ClearSkillPoint = BASE_CMD + 639;

	public const ushort CG_MOBILE_UnlockSkill = BASE_CMD + 640;

	public const ushort GC_MOBILE_UnlockSkill = BASE_CMD + 641;

	public const ushort CG_GetTowerInfoReq = BASE_CMD + 642;

	public const ushort GC_GetTowerInfoRes = BASE_CMD + 643;

	public const ushort CG_GetSelfTowerInfoReq = BASE_CMD + 644;

	public const ushort GC_GetSelfTowerInfoRes = BASE_CMD + 645;

	public const ushort CG_OneButtonGetTowerReward = BASE_CMD + 646;

	public const ushort GC_OneButtonGetTowerReward = BASE_CMD + 647;

	public const ushort CG_CompleteFloorReq = BASE_CMD + 648;

	public const ushort GC_CompleteFloorRes = BASE_CMD + 649;

	public const ushort CG_ChallengeTowerReq = BASE_CMD + 650;

	public const ushort GC_ChallengeTowerRes = BASE_CMD + 651;

	public const ushort CG_OccupyTowerRewardReq = BASE_CMD + 652;

	public const ushort GC_OccupyTowerRewardRes = BASE_CMD + 653;

	public const ushort CG_EnterAstrologySys = BASE_CMD + 654;

	public const ushort GC_EnterAstrologySys = BASE_CMD + 655;

	public const ushort CG_EnterMyGuardAstrology = BASE_CMD + 656;

	public const ushort GC_EnterMyGuardAstrology = BASE_CMD + 657;

	public const ushort CG_AddAstrologyFloor = BASE_CMD + 658;

	public const ushort GC_AddAstrologyFloor = BASE_CMD + 659;

	public const ushort CG_GetAstrologyCurFloor = BASE_CMD + 660;

	public const ushort GC_GetAstrologyCurFloor = BASE_CMD + 661;

	public const ushort CG_EquipMyAstrology = BASE_CMD + 662;

	public const ushort GC_EquipMyAstrology = BASE_CMD + 663;

	public const ushort CG_DecMyAstrology = BASE_CMD + 664;

	public const ushort GC_DecMyAstrology = BASE_CMD + 665;

	public const ushort CG_UpgradeMyAstrology = BASE_CMD + 666;

	public const ushort GC_UpgradeMyAstrology = BASE_CMD + 667;

	public const ushort CG_AddEquipGridNumInAstrology = BASE_CMD + 668;

	public const ushort GC_AddEquipGridNumInAstrology = BASE_CMD + 669;

	public const ushort CG_FromCacheToBagInAstrology = BASE_CMD + 670;

	public const ushort GC_FromCacheToBagInAstrology = BASE_CMD + 671;

	public const ushort CG_GetEquipAstrology = BASE_CMD + 672;

	public const ushort GC_GetEquipAstrology = BASE_CMD + 673;

	public const ushort CG_GetOtherPlayerInfoInMC = BASE_CMD + 674;

	public const ushort GC_GetOtherPlayerInfoInMC = BASE_CMD + 675;

	public const ushort GC_GetOtherPlayerInfoInMCEnd = BASE_CMD + 676;

	public const ushort CG_GetWorldMapAwardReq = BASE_CMD + 677;

	public const ushort GC_GetWorldMapAwardRes = BASE_CMD + 678;

	public const ushort CG_AddAstrologyFloorVIPReq = BASE_CMD + 679;

	public const ushort GC_AddAstrologyFloorVIPRes = BASE_CMD + 680;

	public const ushort CG_UnequipSkillReq = BASE_CMD + 681;

	public const ushort GC_UnequipSkillRes = BASE_CMD + 682;

	public const ushort CG_SwapSkillReq = BASE_CMD + 683;

	public const ushort GC_SwapSkillRes = BASE_CMD + 684;

	public const ushort CG_MOBILE_CleanBagNewReq = BASE_CMD + 685;

	public const ushort GC_MOBILE_CleanBagNewRes = BASE_CMD + 686;

	public const ushort CG_MOBILE_GetAbyssLevelReq = BASE_CMD + 687;

	public const ushort GC_MOBILE_GetAbyssLevelRes = BASE_CMD + 688;

	public const ushort CG_MOBILE_PassAbyssLevelReq = BASE_CMD + 689;

	public const ushort GC_MOBILE_PassAbyssLevelRes = BASE_CMD + 690;

	public const ushort CG_MOBILE_RefreshAbyssLevelReq = BASE_CMD + 691;

	public const ushort GC_MOBILE_RefreshAbyssLevelRes = BASE_CMD + 692;

	public const ushort CG_MOBILE_GetAbyssLevelRewardReq = BASE_CMD + 693;

	public const ushort GC_MOBILE_GetAbyssLevelRewardRes = BASE_CMD + 694;

	public const ushort CG_MOBILE_GetMayaDataReq = BASE_CMD + 695;

	public const ushort GC_MOBILE_GetMayaDataRes = BASE_CMD + 696;

	public const ushort CG_MOBILE_UpdateQualityReq = BASE_CMD + 697;

	public const ushort GC_MOBILE_UpdateQualityRes = BASE_CMD + 698;

	public const ushort CG_MOBILE_UpdateMayaAttReq = BASE_CMD + 699;

	/// <summary>
	/// At 700 this is a CG_ code with no GC_ partner at 701; 701 is taken by an unrelated GC_
	/// notice.
	/// </summary>
	public const ushort CG_TOWER_FLOORRESET = BASE_CMD + 700;

	public const ushort GC_MOBILE_PlayerCurSkillPageInfo = BASE_CMD + 701;

	/// <summary>
	/// 800 answers CG_MOBILE_UpdateMayaAttReq (699), a gap of 101. Code that pairs codes by name
	/// cannot assume a reply is request + 1.
	/// </summary>
	public const ushort GC_MOBILE_UpdateMayaAttRes = BASE_CMD + 800;

	public const ushort CG_MOBILE_SaveMayaAddAttReq = BASE_CMD + 801;

	public const ushort GC_MOBILE_SaveMayaAddAttRes = BASE_CMD + 802;

	public const ushort GC_MOBILE_UpdatePlayerFightNum = BASE_CMD + 803;

	public const ushort GC_MOBILE_GetPlayerLevelRewardRes = BASE_CMD + 804;

	public const ushort CG_MOBILE_MobileTowerBufReq = BASE_CMD + 805;

	public const ushort GC_MOBILE_MobileTowerBufRes = BASE_CMD + 806;

	public const ushort CG_MOBILE_StartCleanBagReq = BASE_CMD + 807;

	public const ushort CG_MOBILE_EndCleanBagReq = BASE_CMD + 808;

	public const ushort GC_MOBILE_EndCleanBagRes = BASE_CMD + 809;

	/// <summary>
	/// 820 to 879 pair CG_ requests with the next GC_ value. Nothing in the class takes 810 to 819
	/// except the bare literals 810 to 812 further down.
	/// </summary>
	public const ushort CG_MOBILE_UseBloodConditionReq = BASE_CMD + 820;

	public const ushort GC_MOBILE_UseBloodConditionRes = BASE_CMD + 821;

	public const ushort CG_MOBILE_UseBloodBottleReq = BASE_CMD + 822;

	public const ushort GC_MOBILE_UseBloodBottleRes = BASE_CMD + 823;

	public const ushort GC_MOBILE_GetActionPointUpdateTime = BASE_CMD + 825;

	public const ushort CG_MOBILE_EnterAbyssLevelReq = BASE_CMD + 826;

	public const ushort GC_MOBILE_EnterAbyssLevelRes = BASE_CMD + 827;

	public const ushort CG_MOBILE_AddFullTowerEnergyReq = BASE_CMD + 828;

	public const ushort GC_MOBILE_AddFullTowerEnergyRes = BASE_CMD + 829;

	public const ushort CG_MobileResetBloodBottlePriceReq = BASE_CMD + 830;

	public const ushort GC_MobileResetBloodBottlePriceRes = BASE_CMD + 831;

	public const ushort CG_FindUnionNameByUnionIDReq = BASE_CMD + 832;

	public const ushort GC_FindUnionNameByUnionIDRes = BASE_CMD + 833;

	public const ushort CG_UseGoldenHandReq = BASE_CMD + 834;

	public const ushort GC_UseGoldenHandRes = BASE_CMD + 835;

	public const ushort GC_PlayerQteRewardList = BASE_CMD + 836;

	public const ushort GC_BroadcastWorldBossStatus = BASE_CMD + 837;

	public const ushort CG_BroadcastWorldBossStatus = BASE_CMD + 838;

	public const ushort CG_AddActionPointByCrystal = BASE_CMD + 839;

	public const ushort GC_AddActionPointByCrystal = BASE_CMD + 840;

	public const ushort CG_GetAddActionPointStatusReq = BASE_CMD + 841;

	public const ushort GC_GetAddActionPointStatusRes = BASE_CMD + 842;

	public const ushort GC_AddAstrologyFragment = BASE_CMD + 843;

	public const ushort CG_GetSignDailySysInfoReq = BASE_CMD + 844;

	public const ushort GC_GetSignDailySysInfoRes = BASE_CMD + 845;

	public const ushort CG_GetSignGiftReq = BASE_CMD + 846;

	public const ushort GC_GetSignGiftRes = BASE_CMD + 847;

	public const ushort CG_GetRewardToReachLevelInfo = BASE_CMD + 848;

	public const ushort GC_GetRewardToReachLevelInfo = BASE_CMD + 849;

	public const ushort CG_ReceiveReachLevelGiftReq = BASE_CMD + 850;

	public const ushort GC_ReceiveReachLevelGiftRes = BASE_CMD + 851;

	/// <summary>
	/// Here the GC_ name comes first: GC_GetCopyLevelStatusRes is 852 and CG_GetCopyLevelStatusReq
	/// is 853. Code must not assume the request has the lower number.
	/// </summary>
	public const ushort GC_GetCopyLevelStatusRes = BASE_CMD + 852;

	public const ushort CG_GetCopyLevelStatusReq = BASE_CMD + 853;

	public const ushort CG_AddCopyChallnegeNumReq = BASE_CMD + 854;

	public const ushort GC_AddCopyChallnegeNumRes = BASE_CMD + 855;

	public const ushort CG_GetDailyTaskListReq = BASE_CMD + 856;

	public const ushort GC_GetDailyTaskListRes = BASE_CMD + 857;

	public const ushort CG_DiceReq = BASE_CMD + 858;

	public const ushort GC_DiceRes = BASE_CMD + 859;

	public const ushort CG_GetTaskGiftForDailytaskReq = BASE_CMD + 860;

	public const ushort GC_GetTaskGiftForDailytaskRes = BASE_CMD + 861;

	public const ushort CG_AbandonTaskReq = BASE_CMD + 862;

	public const ushort GC_AbandonTaskRes = BASE_CMD + 863;

	public const ushort CG_CompleteTaskRNReq = BASE_CMD + 864;

	public const ushort GC_CompleteTaskRNRes = BASE_CMD + 865;

	public const ushort CG_GetRandGridAwardReq = BASE_CMD + 866;

	public const ushort GC_GetRandGridAwardRes = BASE_CMD + 867;

	public const ushort CG_GetValuableBoxInDailyBoxReq = BASE_CMD + 868;

	public const ushort GC_GetValuableBoxInDailyBoxRes = BASE_CMD + 869;

	public const ushort CG_AddDiceCountReq = BASE_CMD + 870;

	public const ushort GC_AddDiceCountRes = BASE_CMD + 871;

	public const ushort CG_AddActionPointTiming = BASE_CMD + 872;

	public const ushort GC_AddActionPointTiming = BASE_CMD + 873;

	public const ushort CG_AddPvpChallengeNum = BASE_CMD + 874;

	public const ushort GC_AddPvpChallengeNum = BASE_CMD + 875;

	public const ushort CG_ReportedEnterNextTower = BASE_CMD + 876;

	public const ushort GC_ReportedEnterNextTower = BASE_CMD + 877;

    public const ushort CG_MOBILE_GetAddSixtyActionPointTime = BASE_CMD + 878;

    public const ushort GC_MOBILE_GetAddSixtyActionPointTime = BASE_CMD + 879;

	/// <summary>
	/// 702 to 729 are declared after 879 but are numerically lower. Offsets 713, 724 and 725 are
	/// not taken by any name in the class.
	/// </summary>
	public const ushort GC_MOBILE_CopyFightTimeLimit = BASE_CMD + 702;

	public const ushort GC_MOBILE_CopyFightTimeOut = BASE_CMD + 703;

	/// <summary>
	/// The GC_ name ends in Req and precedes the CG_ code (704, then 705), so the direction of a
	/// message cannot be read from a Req or Rst suffix alone.
	/// </summary>
	public const ushort GC_MOBILE_SoloCopyFightReportReq = BASE_CMD + 704;

	public const ushort CG_MOBILE_SoloCopyFightReport = BASE_CMD + 705;

	public const ushort CG_MOBILE_SoloCopyFightKillMonsterReport = BASE_CMD + 706;

	public const ushort GC_MOBILE_CopyScore = BASE_CMD + 707;

	public const ushort CG_MOBILE_CopySweepReq = BASE_CMD + 708;

	/// <summary>
	/// This name has a CG_ prefix at 709, directly after CG_MOBILE_CopySweepReq at 708, so both
	/// sweep codes carry the same prefix.
	/// </summary>
	public const ushort CG_MOBILE_CopySweepRst = BASE_CMD + 709;

	public const ushort CG_MOBILE_BuyMallGoodsReq = BASE_CMD + 710;

	public const ushort GC_MOBILE_BuyMallGoodsRst = BASE_CMD + 711;

	public const ushort GC_MOBILE_SystemBroadcast = BASE_CMD + 712;

	public const ushort CG_MOBILE_GetWorldBossListReq = BASE_CMD + 714;

	public const ushort GC_MOBILE_GetWorldBossListRst = BASE_CMD + 715;

	public const ushort CG_MOBILE_JoinWorldBossFightReq = BASE_CMD + 716;

	public const ushort GC_MOBILE_JoinWorldBossFightRst = BASE_CMD + 717;

	public const ushort CG_MOBILE_BossBuyBuffReq = BASE_CMD + 718;

	public const ushort GC_Mobile_BossBuyBuffRst = BASE_CMD + 719;

	public const ushort GC_MOBILE_AskWorldBossQuestion = BASE_CMD + 720;

	public const ushort CG_MOBILE_ReplyWorldBossQuestion = BASE_CMD + 721;

	public const ushort GC_MOBILE_WorldBossIssueSkill = BASE_CMD + 722;

	public const ushort GC_MOBILE_BuffListInWorldBoss = BASE_CMD + 723;

	public const ushort GC_MOBILE_WorldBossWhirl = BASE_CMD + 726;

	public const ushort GC_MOBILE_NoticeWorldBossPosInfo = BASE_CMD + 727;

	public const ushort GCMOBILEWorldBossFightingEnd = BASE_CMD + 728;

	public const ushort GC_MOBILE_BossFightSelfInfo = BASE_CMD + 729;

	/// <summary>
	/// PVP codes run from 740 to 747, then the in-group pair from 750 to 753. Nothing in the class
	/// takes 748 or 749.
	/// </summary>
	public const ushort GC_MOBILE_PVP_FightEnd = BASE_CMD + 740;

	public const ushort CG_MOBILE_PVP_InfoReq = BASE_CMD + 741;

	public const ushort GC_MOBILE_PVP_InfoRst = BASE_CMD + 742;

	public const ushort CG_MOBILE_PVP_GetPrizeReq = BASE_CMD + 743;

	public const ushort GC_MOBILE_PVP_GetPrizeRst = BASE_CMD + 744;

	public const ushort CG_MOBILE_PVP_RankListReq = BASE_CMD + 745;

	public const ushort GC_MOBILE_PVP_RankListRst = BASE_CMD + 746;

	public const ushort GC_MOBILE_PVP_DoublePrizeTimeInfo = BASE_CMD + 747;

	public const ushort CG_InGroupPVPRankListReq = BASE_CMD + 750;

	public const ushort GC_InGroupPVPRankListRst = BASE_CMD + 751;

	public const ushort CG_IngroupPvpCurStatusReq = BASE_CMD + 752;

	public const ushort GC_IngroupPvpCurStatusRst = BASE_CMD + 753;

	/// <summary>
	/// 780 to 794 are declared after the PVP group. 787 to 789 are not taken by any name, and the
	/// crystal-gather codes end with two GC_ notices (793, 794) and no request between them.
	/// </summary>
	public const ushort GCPlayerSceneLoadedAck_Cmd = BASE_CMD + 780;

	public const ushort CG_MOBILE_SwitchSkillPageReq = BASE_CMD + 781;

	public const ushort GC_MOBILE_SwitchSkillPageRst = BASE_CMD + 782;

	public const ushort CG_MOBILE_ActiveSkillPageReq = BASE_CMD + 783;

	public const ushort GC_MOBILE_ActiveSkillPageRst = BASE_CMD + 784;

	public const ushort CG_GoldenHallThunderInfoReq = BASE_CMD + 785;

	public const ushort GC_GoldenHallThunderInfoRst = BASE_CMD + 786;

	public const ushort CG_CrystalGatherOpReq = BASE_CMD + 790;

	public const ushort GC_CrystalGatherOpRst = BASE_CMD + 791;

	public const ushort CG_CrystalGatherSwitchMode = BASE_CMD + 792;

	public const ushort GC_CrystalGatherPlayerInfo = BASE_CMD + 793;

	public const ushort GC_CrystalGatherCrystalInfo = BASE_CMD + 794;

	/// <summary>
	/// Union codes start at 1001, above the bare literals 901 to 917. They run to 1021, then jump
	/// to 1122; nothing in the class takes 1022 to 1121.
	/// </summary>
	public const ushort CG_MOBILE_CREATE_UNION_REQ = BASE_CMD + 1001;

	public const ushort GC_MOBILE_CREATE_UNION_RST = BASE_CMD + 1002;

	public const ushort CG_MOBILE_SELF_UNION_INFO_REQ = BASE_CMD + 1003;

	public const ushort GC_MOBILE_SELF_UNION_INFO_RST = BASE_CMD + 1004;

	public const ushort GC_MOBILE_UNION_MEMBER_LIST = BASE_CMD + 1005;

	public const ushort CG_MOBILE_UNION_APPLY_REQ = BASE_CMD + 1006;

	public const ushort GC_MOBILE_UNION_APPLY_RST = BASE_CMD + 1007;

	public const ushort CG_MOBILE_UNION_SEARCH_REQ = BASE_CMD + 1008;

	public const ushort GC_MOBILE_UNION_SEARCH_RST = BASE_CMD + 1009;

	public const ushort CG_MOBILE_UNION_GET_UNIONLIST_REQ = BASE_CMD + 1010;

	public const ushort GC_MOBILE_UNION_GET_UNIONLIST_RST = BASE_CMD + 1011;

	public const ushort CG_MOBILE_UNION_APPLYLIST_REQ = BASE_CMD + 1012;

	public const ushort GC_MOBILE_UNION_APPLYLIST_RST = BASE_CMD + 1013;

	public const ushort CG_MOBILE_UNION_OP_REQ = BASE_CMD + 1014;

	public const ushort GC_MOBILE_UNION_OP_RST = BASE_CMD + 1015;

	public const ushort CG_MOBILE_UNION_DONATE_REQ = BASE_CMD + 1016;

	public const ushort GC_MOBILE_UNION_DONATE_RST = BASE_CMD + 1017;

	public const ushort CG_MOBILE_UNION_SHOPINFO_REQ = BASE_CMD + 1018;

	public const ushort GC_MOBILE_UNION_SHOPINFO_RST = BASE_CMD + 1019;

	public const ushort CG_MOBILE_UNION_SHOPBUY_REQ = BASE_CMD + 1020;

	public const ushort GC_MOBILE_UNION_SHOPBUY_RST = BASE_CMD + 1021;

	public const ushort CG_MOBILE_UNION_BOSSINFO_REQ = BASE_CMD + 1122;

	public const ushort GC_MOBILE_UNION_BOSSINFO_RST = BASE_CMD + 1123;

	public const ushort CG_MOBILE_UNION_BOSSFIGHTING_REQ = BASE_CMD + 1124;

	public const ushort GC_MOBILE_UNION_BOSSFIGHTING_RST = BASE_CMD + 1125;

	public const ushort CG_MOBILE_UNION_BOSSFIGHTING_BUFFBUY_REQ = BASE_CMD + 1126;

	public const ushort GC_MOBILE_UNION_BOSSFIGHTING_BUFFBUY_RST = BASE_CMD + 1127;

	public const ushort GC_MOBILE_UNION_BOSSFIGHTING_NEW_MONSTER = BASE_CMD + 1128;

	public const ushort GC_MOBILE_UNION_BOSSFIGHTING_NEW_RANK = BASE_CMD + 1131;

	public const ushort GC_MOBILE_UNION_BOSSFIGHTING_END = BASE_CMD + 1132;

	/// <summary>
	/// GC_MOBILE_FIGHTROLE_INFO (1133) sits in the middle of the union numbers, so a range check
	/// over 1122 to 1155 also matches it.
	/// </summary>
	public const ushort GC_MOBILE_FIGHTROLE_INFO = BASE_CMD + 1133;

    public const ushort CG_MOBILE_UNION_FIGHT_REQ = BASE_CMD + 1134;

	public const ushort GC_MOBILE_UNION_FIGHT_RST = BASE_CMD + 1135;

	public const ushort CG_MOBILE_UNION_GET_MANOR_INFO_REQ = BASE_CMD + 1136;

	public const ushort GC_MOBILE_UNION_GET_MANOR_INFO_RST = BASE_CMD + 1137;

	public const ushort CG_MOBILE_UNION_BID_REQ = BASE_CMD + 1138;

	public const ushort GC_MOBILE_UNION_BID_RST = BASE_CMD + 1139;

	public const ushort CG_MOBILE_UNION_GET_BID_LIST_REQ = BASE_CMD + 1140;

	public const ushort GC_MOBILE_UNION_GET_BID_LIST_RST = BASE_CMD + 1141;

	public const ushort CG_MOBILE_UNION_GET_FIGHT_INFO_REQ = BASE_CMD + 1142;

	public const ushort GC_MOBILE_UNION_GET_FIGHT_INFO_RST = BASE_CMD + 1143;

	public const ushort GC_MOBILE_UNION_FIGHT_END_NTF = BASE_CMD + 1144;

	public const ushort GC_MOBILE_UNION_FIGHT_JOINED_INFO = BASE_CMD + 1145;

	public const ushort CG_MOBILE_UNION_FIGHT_PICK_REWARD_REQ = BASE_CMD + 1146;

	public const ushort GC_MOBILE_UNION_FIGHT_PICK_REWARD_RST = BASE_CMD + 1147;

	public const ushort GC_MOBILE_UNION_FIGHT_DIE_DATA_NTF = BASE_CMD + 1148;

	public const ushort CG_MOBILE_UNION_FIGHT_QUICK_ENTRY_REQ = BASE_CMD + 1149;

	public const ushort GC_MOBILE_UNION_FIGHT_QUICK_ENTRY_RST = BASE_CMD + 1150;

	public const ushort CG_MOBILE_UNION_BOSS_FASTEST_KILL_INFO_REQ = BASE_CMD + 1151;

	public const ushort GC_MOBILE_UNION_BOSS_FASTEST_KILL_INFO_RST = BASE_CMD + 1152;

	public const ushort CG_MOBILE_KINDOM_BOSSINFO_REQ = BASE_CMD + 1153;

	public const ushort GC_MOBILE_KINDOM_BOSSINFO_RST = BASE_CMD + 1154;

	public const ushort GC_MOBILE_UNION_MEMBER_LIST_EXTINFO = BASE_CMD + 1155;

	/// <summary>
	/// 1160 and 1161 are two CG_ codes with no GC_ partners at the following numbers. 1162 to 1170
	/// are not taken by any name.
	/// </summary>
	public const ushort CG_OneStorePayReceipt = BASE_CMD + 1160;

	public const ushort CG_AppStorePayReceipt = BASE_CMD + 1161;

    /// <summary>
    /// 1171 to 1176 form three request/reply pairs, each reply being its request plus one.
    /// </summary>
    public const ushort CG_TRANSTO_ILLUSION = BASE_CMD + 1171;

    public const ushort GC_TRANSTO_ILLUSION = BASE_CMD + 1172;

    public const ushort CG_TRANSINFO_REQ = BASE_CMD + 1173;

    public const ushort GC_TRANSINFO_RST = BASE_CMD + 1174;

    public const ushort CG_TRANSOP_REQ = BASE_CMD + 1175;

    public const ushort GC_TRANSOP_RST = BASE_CMD + 1176;

	/// <summary>
	/// Codes 54 to 57, 65 and 66 share the low BASE_CMD range with GCPlayerKicked_CMD (58) and
	/// GCSecurityInfo_CMD (59), declared much lower down.
	/// </summary>
	public const ushort CG_TIME_ADJUST = BASE_CMD + 54;

	public const ushort GC_TIME_ADJUST = BASE_CMD + 55;

	public const ushort CG_TIME_BIAS_SEL = BASE_CMD + 56;

	public const ushort GC_TIME_BIAS_INFO = BASE_CMD + 57;

	public const ushort CG_KEEP_ALIVE = BASE_CMD + 65;

	public const ushort GC_ECHO_KEEPALIVE = BASE_CMD + 66;

	/// <summary>
	/// Equip codes start at offset + 3, so CG_ITEM_UP_REQ is 1312 + 3 = 1315 and the last one,
	/// GC_ITEM_DRESS_CHANGE_NTF, is 1312 + 31 = 1343. Offsets + 5 to + 10 are not taken by any name
	/// in the class.
	/// </summary>
	public const ushort CG_ITEM_UP_REQ = EQUIP_BASE_CMD + 3;

	public const ushort GC_ITEM_UP_RST = EQUIP_BASE_CMD + 4;

	public const ushort CG_ITEM_REFINE_REQ = EQUIP_BASE_CMD + 11;

	public const ushort GC_ITEM_REFINE_RST = EQUIP_BASE_CMD + 12;

	public const ushort CG_ITEM_REFINE_SAVE_REQ = EQUIP_BASE_CMD + 13;

	public const ushort GC_ITEM_REFINE_SAVE_RST = EQUIP_BASE_CMD + 14;

	public const ushort CG_ITEM_BAPTIZE_REQ = EQUIP_BASE_CMD + 15;

	public const ushort GC_ITEM_BAPTIZE_RST = EQUIP_BASE_CMD + 16;

	public const ushort CG_ITEM_BAPTIZE_SAVE_REQ = EQUIP_BASE_CMD + 17;

	public const ushort GC_ITEM_BAPTIZE_SAVE_RST = EQUIP_BASE_CMD + 18;

	public const ushort CG_ITEM_DECOMPOSE_REQ = EQUIP_BASE_CMD + 19;

	public const ushort GC_ITEM_DECOMPOSE_RST = EQUIP_BASE_CMD + 20;

	public const ushort CG_ITEM_STONE_OPERATE_REQ = EQUIP_BASE_CMD + 21;

	public const ushort GC_ITEM_STONE_OPERATE_RST = EQUIP_BASE_CMD + 22;

	public const ushort CG_ITEM_INHERIT_REQ = EQUIP_BASE_CMD + 23;

	public const ushort GC_ITEM_INHERIT_RST = EQUIP_BASE_CMD + 24;

	public const ushort CG_ITEM_CAST_REQ = EQUIP_BASE_CMD + 25;

	public const ushort GC_ITEM_CAST_RST = EQUIP_BASE_CMD + 26;

	public const ushort CG_ITEM_STONE_COMPOSITE_REQ = EQUIP_BASE_CMD + 27;

	public const ushort GC_ITEM_STONE_COMPOSITE_RST = EQUIP_BASE_CMD + 28;

	public const ushort CG_ITEM_DRESS_ONOFF_REQ = EQUIP_BASE_CMD + 29;

	public const ushort GC_ITEM_DRESS_ONOFF_RST = EQUIP_BASE_CMD + 30;

	public const ushort GC_ITEM_DRESS_CHANGE_NTF = EQUIP_BASE_CMD + 31;

	/// <summary>
	/// The first mail code is the base itself (1536). Offsets + 9 to + 11 are not taken by any
	/// name, and the consignment codes continue at + 12 (1548) up to + 26 (1562).
	/// </summary>
	public const ushort CG_MOBILE_GET_MAIL_LIST_REQ = MAIL_BASE_CMD;

	public const ushort GC_MOBILE_GET_MAIL_LIST_RST = MAIL_BASE_CMD + 1;

	public const ushort CG_MOBILE_READ_MAIL_REQ = MAIL_BASE_CMD + 2;

	public const ushort GC_MOBILE_READ_MAIL_RST = MAIL_BASE_CMD + 3;

	public const ushort CG_MOBILE_PICK_MAIL_ATTACHMENT_REQ = MAIL_BASE_CMD + 4;

	public const ushort GC_MOBILE_PICK_MAIL_ATTACHMENT_RST = MAIL_BASE_CMD + 5;

	public const ushort CG_MOBILE_DELETE_MAIL_REQ = MAIL_BASE_CMD + 6;

	public const ushort GC_MOBILE_DELETE_MAIL_RST = MAIL_BASE_CMD + 7;

	public const ushort GC_MOBILE_NEW_MAIL_NTF = MAIL_BASE_CMD + 8;

	public const ushort CG_MOBILE_OPEN_CONSIGNMENT_REQ = MAIL_BASE_CMD + 12;

	public const ushort GC_MOBILE_OPEN_CONSIGNMENT_RST = MAIL_BASE_CMD + 13;

	public const ushort CG_MOBILE_GET_SHOP_DETAIL_INFO_REQ = MAIL_BASE_CMD + 14;

	public const ushort GC_MOBILE_GET_SHOP_DETAIL_INFO_RST = MAIL_BASE_CMD + 15;

	public const ushort CG_MOBILE_MODIFY_SHOP_NAME_REQ = MAIL_BASE_CMD + 16;

	public const ushort GC_MOBILE_MODIFY_SHOP_NAME_RST = MAIL_BASE_CMD + 17;

	public const ushort CG_MOBILE_GET_OTHER_SHOP_LIST_REQ = MAIL_BASE_CMD + 18;

	public const ushort GC_MOBILE_GET_OTHER_SHOP_LIST_RST = MAIL_BASE_CMD + 19;

	public const ushort CG_MOBILE_SHOP_ITEM_ONOFF_REQ = MAIL_BASE_CMD + 20;

	public const ushort GC_MOBILE_SHOP_ITEM_ONOFF_RST = MAIL_BASE_CMD + 21;

	public const ushort CG_MOBILE_SHOP_ITEM_RESTART_REQ = MAIL_BASE_CMD + 22;

	public const ushort GC_MOBILE_SHOP_ITEM_RESTART_RST = MAIL_BASE_CMD + 23;

	public const ushort CG_MOBILE_SHOP_BUY_ITEM_REQ = MAIL_BASE_CMD + 24;

	public const ushort GC_MOBILE_SHOP_BUY_ITEM_RST = MAIL_BASE_CMD + 25;

	public const ushort GC_MOBILE_SHOP_TOTAL_SALE_NTF = MAIL_BASE_CMD + 26;

	/// <summary>
	/// Pet codes run from 1696 (the base) to 1800. Wing codes at + 17 (1713) and qualifying codes
	/// at + 30 (1726) share this block, so a code's block does not confine it to one feature.
	/// </summary>
	public const ushort CG_MOBILE_PET_BASE_REQ = PET_BASE_CMD;

	public const ushort GC_MOBILE_PET_BASE_RST = PET_BASE_CMD + 1;

	public const ushort CG_MOBILE_PET_LEVEL_UP_REQ = PET_BASE_CMD + 2;

	public const ushort GC_MOBILE_PET_LEVEL_UP_RST = PET_BASE_CMD + 3;

	public const ushort CG_MOBILE_PET_SOUL_START_REQ = PET_BASE_CMD + 4;

	public const ushort GC_MOBILE_PET_SOUL_START_RST = PET_BASE_CMD + 5;

	public const ushort CG_MOBILE_PET_SOUL_DRAW_REQ = PET_BASE_CMD + 6;

	public const ushort GC_MOBILE_PET_SOUL_DRAW_RST = PET_BASE_CMD + 7;

	public const ushort CG_MOBILE_PET_SOUL_PLUNDER_MATCH_REQ = PET_BASE_CMD + 8;

	public const ushort GC_MOBILE_PET_SOUL_PLUNDER_MATCH_RST = PET_BASE_CMD + 9;

	public const ushort CG_MOBILE_PET_SOUL_PLUNDER_REQ = PET_BASE_CMD + 10;

	public const ushort GC_MOBILE_PET_SOUL_PLUNDER_RST = PET_BASE_CMD + 11;

	public const ushort CG_MOBILE_PET_SOUL_COMPOSITE_REQ = PET_BASE_CMD + 12;

	public const ushort GC_MOBILE_PET_SOUL_COMPOSITE_RST = PET_BASE_CMD + 13;

	public const ushort GC_MOBILE_PET_SOUL_CHANGE_NTF = PET_BASE_CMD + 14;

	public const ushort CG_MOBILE_PET_INFO_REQ = PET_BASE_CMD + 15;

	public const ushort GC_MOBILE_PET_INFO_RST = PET_BASE_CMD + 16;

	public const ushort CG_MOBILE_WING_ACTIVATE_REQ = PET_BASE_CMD + 17;

	public const ushort GC_MOBILE_WING_ACTIVATE_RST = PET_BASE_CMD + 18;

	public const ushort CG_MOBILE_WING_SHOW_ONOFF_REQ = PET_BASE_CMD + 19;

	public const ushort GC_MOBILE_WING_SHOW_ONOFF_RST = PET_BASE_CMD + 20;

	public const ushort CG_MOBILE_WING_LEVELUP_REQ = PET_BASE_CMD + 21;

	public const ushort GC_MOBILE_WING_LEVELUP_RST = PET_BASE_CMD + 22;

	public const ushort GC_MOBILE_WING_INFO = PET_BASE_CMD + 23;

	public const ushort CG_MOBILE_GUARDIAN_AUTO_RESUME_ONOFF_REQ = PET_BASE_CMD + 24;

	public const ushort GC_MOBILE_GUARDIAN_AUTO_RESUME_ONOFF_RST = PET_BASE_CMD + 25;

	public const ushort CG_MOBILE_GUARDIAN_SELECT_REQ = PET_BASE_CMD + 26;

	public const ushort GC_MOBILE_GUARDIAN_SELECT_RST = PET_BASE_CMD + 27;

	public const ushort GC_MOBILE_GUARDIAN_RESUME_RST = PET_BASE_CMD + 28;

	public const ushort GC_MOBILE_GUARDIAN_INFO = PET_BASE_CMD + 29;

	public const ushort CG_MOBILE_QUALIFYING_PRAY_REQ = PET_BASE_CMD + 30;

	public const ushort GC_MOBILE_QUALIFYING_PRAY_RST = PET_BASE_CMD + 31;

	public const ushort CG_MOBILE_QUALIFYING_RANK_LIST_REQ = PET_BASE_CMD + 32;

	public const ushort GC_MOBILE_QUALIFYING_RANK_LIST_RST = PET_BASE_CMD + 33;

	public const ushort CG_MOBILE_QUALIFYING_CHALLENGE_RECORD_REQ = PET_BASE_CMD + 34;

	public const ushort GC_MOBILE_QUALIFYING_CHALLENGE_RECORD_RST = PET_BASE_CMD + 35;

	public const ushort CG_MOBILE_QUALIFYING_MATCH_CHALLENGE_TARGET_REQ = PET_BASE_CMD + 36;

	public const ushort GC_MOBILE_QUALIFYING_MATCH_CHALLENGE_TARGET_RST = PET_BASE_CMD + 37;

	public const ushort CG_MOBILE_QUALIFYING_CHALLENGE_REQ = PET_BASE_CMD + 38;

	public const ushort GC_MOBILE_QUALIFYING_CHALLENGE_RST = PET_BASE_CMD + 39;

	public const ushort CG_MOBILE_QUALIFYING_RESET_CHALLENGE_CD_REQ = PET_BASE_CMD + 40;

	public const ushort GC_MOBILE_QUALIFYING_RESET_CHALLENGE_CD_RST = PET_BASE_CMD + 41;

	public const ushort CG_MOBILE_QUALIFYING_RESET_LEFT_COUNT_REQ = PET_BASE_CMD + 42;

	public const ushort GC_MOBILE_QUALIFYING_RESET_LEFT_COUNT_RST = PET_BASE_CMD + 43;

	public const ushort CG_MOBILE_QUALIFYING_BASE_INFO_REQ = PET_BASE_CMD + 44;

	public const ushort GC_MOBILE_QUALIFYING_BASE_INFO_RST = PET_BASE_CMD + 45;

	public const ushort CG_MOBILE_QUALIFYING_PICK_REWARD_REQ = PET_BASE_CMD + 46;

	public const ushort GC_MOBILE_QUALIFYING_PICK_REWARD_RST = PET_BASE_CMD + 47;

	public const ushort GC_MOBILE_QUALIFYING_NEW_CHALLENGE_RECORD_NTF = PET_BASE_CMD + 48;

	public const ushort CG_MOBILE_QUALIFYING_RANK_LIST_ROLE_INFO_REQ = PET_BASE_CMD + 49;

	public const ushort GC_MOBILE_QUALIFYING_RANK_LIST_ROLE_INFO_RST = PET_BASE_CMD + 50;

	public const ushort CG_MOBILE_QUALIFYING_WORSHIP_REQ = PET_BASE_CMD + 51;

	public const ushort GC_MOBILE_QUALIFYING_WORSHIP_RST = PET_BASE_CMD + 52;

	/// <summary>
	/// Equip-gather codes resume at PET_BASE_CMD + 60 (1756). No name in the class takes offsets +
	/// 53 to + 59 (1749 to 1755).
	/// </summary>
	public const ushort CG_MOBILE_EQUIP_GATHER_BASE_INFO_REQ = PET_BASE_CMD + 60;

	public const ushort GC_MOBILE_EQUIP_GATHER_BASE_INFO_RST = PET_BASE_CMD + 61;

	public const ushort CG_MOBILE_EQUIP_GATHER_SELECT_SKILL_REQ = PET_BASE_CMD + 62;

	public const ushort GC_MOBILE_EQUIP_GATHER_SELECT_SKILL_RST = PET_BASE_CMD + 63;

	public const ushort CG_MOBILE_EQUIP_GATHER_EXERCISE_REQ = PET_BASE_CMD + 64;

	public const ushort GC_MOBILE_EQUIP_GATHER_EXERCISE_RST = PET_BASE_CMD + 65;

	public const ushort GC_MOBILE_EQUIP_GATHER_DATA_CHANGE_NTF = PET_BASE_CMD + 66;

	public const ushort GC_MOBILE_EQUIP_GATHER_EQUIP_INFO_RST = PET_BASE_CMD + 67;

	public const ushort GC_MOBILE_GENERAL_REWARD_NTF = PET_BASE_CMD + 68;

	public const ushort GC_MOBILE_GLOBAL_EVENT_NTF = PET_BASE_CMD + 69;

	public const ushort CG_MOBILE_PICK_GLOBAL_REWARD_REQ = PET_BASE_CMD + 70;

	public const ushort GC_MOBILE_PICK_GLOBAL_REWARD_RST = PET_BASE_CMD + 71;

	public const ushort CG_MOBILE_FIGHTING_RANK_LIST_REQ = PET_BASE_CMD + 72;

	public const ushort GC_MOBILE_FIGHTING_RANK_LIST_RST = PET_BASE_CMD + 73;

	public const ushort CG_MOBILE_FIGHTING_SELF_RANK_REQ = PET_BASE_CMD + 74;

	public const ushort GC_MOBILE_FIGHTING_SELF_RANK_RST = PET_BASE_CMD + 75;

	public const ushort CG_MOBILE_FIGHTING_TARGET_INFO_REQ = PET_BASE_CMD + 76;

	public const ushort GC_MOBILE_FIGHTING_TARGET_INFO_RST = PET_BASE_CMD + 77;

	public const ushort CG_MOBILE_QUERY_GLOBAL_EVENT_REQ = PET_BASE_CMD + 78;

	public const ushort CG_MOBILE_EQUIP_GATHER_PICK_REWARD_REQ = PET_BASE_CMD + 79;

	public const ushort GC_MOBILE_EQUIP_GATHER_PICK_REWARD_RST = PET_BASE_CMD + 80;

	public const ushort CG_MOBILE_FIGHTING_DEFEAT_RATE_REQ = PET_BASE_CMD + 81;

	public const ushort GC_MOBILE_FIGHTING_DEFEAT_RATE_RST = PET_BASE_CMD + 82;

	public const ushort CG_MOBILE_PICK_ITEM_UP_REWARD_REQ = PET_BASE_CMD + 83;

	public const ushort GC_MOBILE_PICK_ITEM_UP_REWARD_RST = PET_BASE_CMD + 84;

	public const ushort GC_MOBILE_ITEM_UP_REWARD_INFO = PET_BASE_CMD + 85;

	public const ushort GC_MOBILE_NEW_ITEM_DECOMPOSED = PET_BASE_CMD + 86;

	public const ushort CG_MOBILE_PET_SOUL_PLUNDER_END = PET_BASE_CMD + 87;

	public const ushort GC_MOBILE_PET_NEW_FITHTING_NTF = PET_BASE_CMD + 88;

	public const ushort CG_MOBILE_LEVEL_RANK_LIST_REQ = PET_BASE_CMD + 89;

	public const ushort GC_MOBILE_LEVEL_RANK_LIST_RST = PET_BASE_CMD + 90;

	public const ushort CG_MOBILE_LEVEL_RANK_LIST_TARGET_INFO_REQ = PET_BASE_CMD + 91;

	public const ushort GC_MOBILE_LEVEL_RANK_LIST_TARGET_TARGET_INFO_RST = PET_BASE_CMD + 92;

	public const ushort CG_MOBILE_DRAW_GOLDEN_HALL_BOX_REQ = PET_BASE_CMD + 93;

	public const ushort GC_MOBILE_DRAW_GOLDEN_HALL_BOX_RST = PET_BASE_CMD + 94;

	public const ushort CG_MOBILE_GOLDEN_HALL_BOX_BASE_INFO_REQ = PET_BASE_CMD + 95;

	public const ushort GC_MOBILE_GOLDEN_HALL_BOX_BASE_INFO_RST = PET_BASE_CMD + 96;

	public const ushort CG_MOBILE_PET_REVENGE_LIST_REQ = PET_BASE_CMD + 97;

	public const ushort GC_MOBILE_PET_REVENGE_LIST_RST = PET_BASE_CMD + 98;

	public const ushort CG_MOBILE_PET_REVENGE_REQ = PET_BASE_CMD + 99;

	public const ushort GC_MOBILE_PET_REVENGE_RST = PET_BASE_CMD + 100;

	public const ushort GC_MOBILE_PET_REVENGE_NEW_ITEM_NTF = PET_BASE_CMD + 101;

	public const ushort GC_MOBILE_VIP_INFO = PET_BASE_CMD + 102;

	public const ushort CG_MOBILE_VIP_PICK_REWARD_REQ = PET_BASE_CMD + 103;

	public const ushort GC_MOBILE_VIP_PICK_REWARD_RST = PET_BASE_CMD + 104;

	/// <summary>
	/// Achievement codes start at + 1 (1801). The base value 1800 is already taken by
	/// GC_MOBILE_VIP_PICK_REWARD_RST through the pet block.
	/// </summary>
	public const ushort CG_MOBILE_ACHIEVEMENT_LIST_REQ = ACHIEVEMENT_BASE_CMD + 1;

	/// <summary>
	/// + 2, + 3 and + 4 form a begin/data/end set of replies to the single request at + 1. The same
	/// shape repeats for the parameter list (+ 9 to + 12) and the role titles (+ 238 to + 241).
	/// </summary>
	public const ushort GC_MOBILE_ACHIEVEMENT_LIST_PAGE_BEGIN_RST = ACHIEVEMENT_BASE_CMD + 2;

	public const ushort GC_MOBILE_ACHIEVEMENT_LIST_PAGE_DATA_RST = ACHIEVEMENT_BASE_CMD + 3;

	public const ushort GC_MOBILE_ACHIEVEMENT_LIST_PAGE_END_RST = ACHIEVEMENT_BASE_CMD + 4;

	public const ushort GC_MOBILE_ACHIEVEMENT_CHANGE_RST = ACHIEVEMENT_BASE_CMD + 5;

	public const ushort CG_MOBILE_ACHIEVEMENT_GET_REWARD_REQ = ACHIEVEMENT_BASE_CMD + 6;

	public const ushort GC_MOBILE_ACHIEVEMENT_GET_REWARD_RST = ACHIEVEMENT_BASE_CMD + 7;

	public const ushort CG_MOBILT_NORMAL_ATTACK_COMPLETE_RPT = ACHIEVEMENT_BASE_CMD + 8;

	public const ushort CG_MOBILE_ACHIEVEMENT_PARAM_LIST_REQ = ACHIEVEMENT_BASE_CMD + 9;

	public const ushort GC_MOBILE_ACHIEVEMENT_PARAM_LIST_PAGE_BEGIN_RST = ACHIEVEMENT_BASE_CMD + 10;

	public const ushort GC_MOBILE_ACHIEVEMENT_PARAM_LIST_PAGE_DATA_RST = ACHIEVEMENT_BASE_CMD + 11;

	public const ushort GC_MOBILE_ACHIEVEMENT_PARAM_LIST_PAGE_END_RST = ACHIEVEMENT_BASE_CMD + 12;

	public const ushort GC_MOBILE_ACHIEVEMENT_PARAM_CHANGE_RST = ACHIEVEMENT_BASE_CMD + 13;

	/// <summary>
	/// + 14 to + 17 are not taken by any name, so the union rank pair starts at + 18 (1818).
	/// </summary>
	public const ushort CG_MOBILE_UNION_RANK_LIST_REQ = ACHIEVEMENT_BASE_CMD + 18;

	public const ushort GC_MOBILE_UNION_RANK_LIST_RST = ACHIEVEMENT_BASE_CMD + 19;

	public const ushort CG_MOBILE_QUERY_ONLINE_REWARD_STATE_REQ_CMD = ACHIEVEMENT_BASE_CMD + 20;

	public const ushort GC_MOBILE_QUERY_ONLINE_REWARD_STATE_RST_CMD = ACHIEVEMENT_BASE_CMD + 21;

	public const ushort CG_MOBILE_GET_ONLINE_REWARD_REQ_CMD = ACHIEVEMENT_BASE_CMD + 22;

	public const ushort GC_MOBILE_GET_ONLINE_REWARD_RST_CMD = ACHIEVEMENT_BASE_CMD + 23;

	/// <summary>
	/// + 32792 gives 1800 + 32792 = 34592, far above the other achievement codes and above every
	/// WA_/AW_ code (highest 32879). The group ends at + 32802 (34602), still within ushort range.
	/// </summary>
	public const ushort CG_MOBILE_ScoopMineSysReq = ACHIEVEMENT_BASE_CMD + 32792;

	public const ushort GC_MOBILE_ScoopMineSysRes = ACHIEVEMENT_BASE_CMD + 32793;

	public const ushort CG_MOBILE_StartScoopMineReq = ACHIEVEMENT_BASE_CMD + 32794;

	public const ushort GC_MOBILE_StartScoopMineRes = ACHIEVEMENT_BASE_CMD + 32795;

	public const ushort CG_MOBILE_GetMineRewardReq = ACHIEVEMENT_BASE_CMD + 32796;

	public const ushort GC_MOBILE_GetMineRewardRes = ACHIEVEMENT_BASE_CMD + 32797;

	public const ushort CG_MOBILE_GFallItemInMineReq = ACHIEVEMENT_BASE_CMD + 32798;

	public const ushort GC_MOBILE_GFallItemInMineRes = ACHIEVEMENT_BASE_CMD + 32799;

	public const ushort GC_MOBILE_NoticeCliDailyTaskCompleteRes = ACHIEVEMENT_BASE_CMD + 32800;

    public const ushort CG_MOBILE_ClearAstrologyBagReq = ACHIEVEMENT_BASE_CMD + 32801;

    public const ushort GC_MOBILE_ClearAstrologyBagRes = ACHIEVEMENT_BASE_CMD + 32802;

	/// <summary>
	/// After the + 32792 group, numbering returns to + 35 (1835). + 24 to + 34 are not taken by any
	/// name in the class.
	/// </summary>
	public const ushort CG_MOBILE_DEVIL_SQUARE_INFO_REQ = ACHIEVEMENT_BASE_CMD + 35;

	public const ushort GC_MOBILE_DEVIL_SQUARE_INFO_RST = ACHIEVEMENT_BASE_CMD + 36;

	public const ushort CG_MOBILE_DEVIL_SQUARE_FIGHT_REQ = ACHIEVEMENT_BASE_CMD + 37;

	public const ushort GC_MOBILE_DEVIL_SQUARE_FIGHT_RST = ACHIEVEMENT_BASE_CMD + 38;

	public const ushort GC_MOBILE_DEVIL_SQUARE_FIGHT_REWARD_RST = ACHIEVEMENT_BASE_CMD + 39;

	public const ushort CG_MOBILE_DEVIL_SQUARE_BUY_TIMES_REQ = ACHIEVEMENT_BASE_CMD + 40;

	public const ushort GC_MOBILE_DEVIL_SQUARE_BUY_TIMES_RST = ACHIEVEMENT_BASE_CMD + 41;

	public const ushort CG_GetLoginSevenGiftStatusReq = ACHIEVEMENT_BASE_CMD + 42;

	public const ushort GC_GetLoginSevenGiftStatusRes = ACHIEVEMENT_BASE_CMD + 43;

	public const ushort CG_GetLoginSevenGiftReq = ACHIEVEMENT_BASE_CMD + 44;

	public const ushort GC_GetLoginSevenGiftRes = ACHIEVEMENT_BASE_CMD + 45;

	public const ushort CG_OperateOtherActionReq = ACHIEVEMENT_BASE_CMD + 46;

	public const ushort GC_OperateOtherActionRes = ACHIEVEMENT_BASE_CMD + 47;

	public const ushort CG_GetOperateOtherActionGiftReq = ACHIEVEMENT_BASE_CMD + 48;

	public const ushort GC_GetOperateOtherActionGiftRes = ACHIEVEMENT_BASE_CMD + 49;

	public const ushort CG_GetBloodyCastleInfoReq = ACHIEVEMENT_BASE_CMD + 50;

	public const ushort GC_GetBloodyCastleInfoRst = ACHIEVEMENT_BASE_CMD + 51;

	public const ushort CG_BloodyCastleStartMatchReq = ACHIEVEMENT_BASE_CMD + 52;

	public const ushort GC_BloodyCastleStartMatchRst = ACHIEVEMENT_BASE_CMD + 53;

	public const ushort GC_BloodyCastleMatchResultRst = ACHIEVEMENT_BASE_CMD + 54;

	public const ushort GC_BloodyCastleAcquaredExpRst = ACHIEVEMENT_BASE_CMD + 55;

	public const ushort GC_BloodyCastleCoffinRewardRst = ACHIEVEMENT_BASE_CMD + 56;

	public const ushort GC_BloodyCastleRewardRst = ACHIEVEMENT_BASE_CMD + 57;

	public const ushort CG_BloodyCastleCancelMatchReq = ACHIEVEMENT_BASE_CMD + 58;

	public const ushort GC_BloodyCastleCancelMatchRst = ACHIEVEMENT_BASE_CMD + 59;

	public const ushort GC_BloodyCastleCoffinHurtInfoRst = ACHIEVEMENT_BASE_CMD + 60;

	public const ushort CG_BloodyCastleGMAddTimesReq = ACHIEVEMENT_BASE_CMD + 61;

	public const ushort GC_BloodyCastleGMAddTimesRst = ACHIEVEMENT_BASE_CMD + 62;

	public const ushort CG_BloodyCastleForceGetRewardReq = ACHIEVEMENT_BASE_CMD + 63;

	public const ushort GC_BloodyCastleForceGetRewardRst = ACHIEVEMENT_BASE_CMD + 64;

	public const ushort CG_StartWingCountDownReq = ACHIEVEMENT_BASE_CMD + 65;

	public const ushort GC_StartWingCountDownRes = ACHIEVEMENT_BASE_CMD + 66;

	public const ushort CG_QueryRankCenterTokenReq = ACHIEVEMENT_BASE_CMD + 67;

	public const ushort GC_QueryRankCenterTokenRst = ACHIEVEMENT_BASE_CMD + 68;

	public const ushort CG_RankCenterSendHeartReq = ACHIEVEMENT_BASE_CMD + 69;

	public const ushort GC_RankCenterSendHeartRst = ACHIEVEMENT_BASE_CMD + 70;

	public const ushort CG_RankCenterRecvHeartReq = ACHIEVEMENT_BASE_CMD + 71;

	public const ushort GC_RankCenterRecvHeartRst = ACHIEVEMENT_BASE_CMD + 72;

	public const ushort CG_QueryRecvHeartInfoReq = ACHIEVEMENT_BASE_CMD + 73;

	public const ushort GC_QueryRecvHeartInfoRst = ACHIEVEMENT_BASE_CMD + 74;

	public const ushort CG_ForceMidasBalanceReq = ACHIEVEMENT_BASE_CMD + 75;

    public const ushort CG_TssClientReportReq = ACHIEVEMENT_BASE_CMD + 76;

    public const ushort CG_TssClientReportEndReq = ACHIEVEMENT_BASE_CMD + 77;

    public const ushort GC_TssClientReportRst = ACHIEVEMENT_BASE_CMD + 78;

    public const ushort GC_TssClientReportEndRst = ACHIEVEMENT_BASE_CMD + 79;

	public const ushort CG_MOBILE_DEVIL_SQUARE_FORCE_GET_REWARD_REQ = ACHIEVEMENT_BASE_CMD + 80;

	public const ushort GC_MOBILE_DEVIL_SQUARE_FORCE_GET_REWARD_RST = ACHIEVEMENT_BASE_CMD + 81;

	public const ushort CG_MOBILE_DEVIL_SQUARE_SYNC_MONSTER_REQ = ACHIEVEMENT_BASE_CMD + 82;

	public const ushort GC_MOBILE_DEVIL_SQUARE_SYNC_MONSTER_RST = ACHIEVEMENT_BASE_CMD + 83;

	public const ushort CG_SoloEnterBloodyCastleReq = ACHIEVEMENT_BASE_CMD + 84;

	public const ushort GC_BloodyCastleTimeOutNoti = ACHIEVEMENT_BASE_CMD + 85;

	public const ushort CG_BloodyCastleAddFromInviterReq = ACHIEVEMENT_BASE_CMD + 86;

	public const ushort GC_BloodyCastleAddFromInviterRst = ACHIEVEMENT_BASE_CMD + 87;

	public const ushort CG_GetBranchTaskReq = ACHIEVEMENT_BASE_CMD + 88;

	public const ushort GC_GetBranchTaskRst = ACHIEVEMENT_BASE_CMD + 89;

	public const ushort CG_PickBranchTaskRewardReq = ACHIEVEMENT_BASE_CMD + 90;

	public const ushort GC_PickBranchTaskRewardRst = ACHIEVEMENT_BASE_CMD + 91;

	public const ushort GC_BranhTaskChangeNtf = ACHIEVEMENT_BASE_CMD + 92;

	/// <summary>
	/// Friend codes start at + 100 (1900). + 93 to + 99 are not taken by any name, so the
	/// branch-task group ends at + 92.
	/// </summary>
	public const ushort CG_GetFriendListReq = ACHIEVEMENT_BASE_CMD + 100;

	public const ushort GC_GetFriendListRst = ACHIEVEMENT_BASE_CMD + 101;

	public const ushort CG_GetFriendInviteListReq = ACHIEVEMENT_BASE_CMD + 102;

	public const ushort GC_GetFriendInviteListRst = ACHIEVEMENT_BASE_CMD + 103;

	public const ushort CG_AddFriendReq = ACHIEVEMENT_BASE_CMD + 104;

	public const ushort GC_AddFriendRst = ACHIEVEMENT_BASE_CMD + 105;

	public const ushort CG_AgreeFriendReq = ACHIEVEMENT_BASE_CMD + 106;

	public const ushort GC_AgreeFriendRst = ACHIEVEMENT_BASE_CMD + 107;

	public const ushort CG_DelFriendReq = ACHIEVEMENT_BASE_CMD + 108;

	public const ushort GC_DelFriendRst = ACHIEVEMENT_BASE_CMD + 109;

	public const ushort CG_GetFriendDetailInfoReq = ACHIEVEMENT_BASE_CMD + 110;

	public const ushort GC_GetFriendDetailInfoRst = ACHIEVEMENT_BASE_CMD + 111;

	public const ushort CG_SaveQQOrWXPortraitReq = ACHIEVEMENT_BASE_CMD + 112;

    /// <summary>
    /// + 113 and + 114 sit between CG_SaveQQOrWXPortraitReq (+ 112) and the recharge system pair.
    /// Nothing in the class takes + 125 to + 127, before + 128 further on.
    /// </summary>
    public const ushort CG_GetRechargeListReq = ACHIEVEMENT_BASE_CMD + 113;

    public const ushort GC_GetRechargeListRst = ACHIEVEMENT_BASE_CMD + 114;

	public const ushort CG_GetRechargeSysInfoReq = ACHIEVEMENT_BASE_CMD + 115;

	public const ushort GC_GetRechargeSysInfoRst = ACHIEVEMENT_BASE_CMD + 116;

	public const ushort CG_PickFristRechargeRewardReq = ACHIEVEMENT_BASE_CMD + 117;

	public const ushort GC_PickFristRechargeRewardRst = ACHIEVEMENT_BASE_CMD + 118;

	public const ushort CG_PickMonthCardRewardReq = ACHIEVEMENT_BASE_CMD + 119;

	public const ushort GC_PickMonthCardRewardRst = ACHIEVEMENT_BASE_CMD + 120;

	public const ushort CG_GetOperationActionTaskInfoReq = ACHIEVEMENT_BASE_CMD + 121;

	public const ushort GC_GetOperationActionTaskInfoRes = ACHIEVEMENT_BASE_CMD + 122;

	public const ushort CG_GetOperationActionTaskAwardReq = ACHIEVEMENT_BASE_CMD + 123;

	public const ushort GC_GetOperationActionTaskAwardRes = ACHIEVEMENT_BASE_CMD + 124;

	public const ushort GC_GetOperationActionTaskInfoEndRes = ACHIEVEMENT_BASE_CMD + 128;

	public const ushort CG_RefreshBalanceReq = ACHIEVEMENT_BASE_CMD + 129;

	public const ushort GC_RefreshBalanceRst = ACHIEVEMENT_BASE_CMD + 130;

	public const ushort GC_GetOperationActionTaskInfoInConfigRes = ACHIEVEMENT_BASE_CMD + 131;

	public const ushort GC_GetOperationActionTaskInfoInThePlayerRes = ACHIEVEMENT_BASE_CMD + 132;

	public const ushort CG_DepositFundReq = ACHIEVEMENT_BASE_CMD + 133;

	public const ushort GC_DepositFundRes = ACHIEVEMENT_BASE_CMD + 134;

	public const ushort CG_QueryRoleVipLvReq = ACHIEVEMENT_BASE_CMD + 135;

	public const ushort GC_QueryRoleVipLvRst = ACHIEVEMENT_BASE_CMD + 136;

	public const ushort CG_ResetSweepNumReq = ACHIEVEMENT_BASE_CMD + 137;

	public const ushort GC_ResetSweepNumRes = ACHIEVEMENT_BASE_CMD + 138;

	public const ushort CG_GiftActiveCodeReq = ACHIEVEMENT_BASE_CMD + 139;

	public const ushort GC_GiftActiveCodeRst = ACHIEVEMENT_BASE_CMD + 140;

	public const ushort CG_UseScoopMineBuffReq = ACHIEVEMENT_BASE_CMD + 141;

	public const ushort GC_UseScoopMineBuffRes = ACHIEVEMENT_BASE_CMD + 142;

	public const ushort CG_GetFriendRecvAPInfoReq = ACHIEVEMENT_BASE_CMD + 143;

	public const ushort GC_GetFriendRecvAPInfoRst = ACHIEVEMENT_BASE_CMD + 144;

	public const ushort CG_FriendSendAPReq = ACHIEVEMENT_BASE_CMD + 145;

	public const ushort GC_FriendSendAPRst = ACHIEVEMENT_BASE_CMD + 146;

	public const ushort CG_FriendRecvAPReq = ACHIEVEMENT_BASE_CMD + 147;

	public const ushort GC_FriendRecvAPRst = ACHIEVEMENT_BASE_CMD + 148;

	public const ushort CG_FriendBatchSendAPReq = ACHIEVEMENT_BASE_CMD + 149;

	public const ushort GC_FriendBatchSendAPRst = ACHIEVEMENT_BASE_CMD + 150;

	public const ushort CG_FriendBatchRecvAPReq = ACHIEVEMENT_BASE_CMD + 151;

	public const ushort GC_FriendBatchRecvAPRst = ACHIEVEMENT_BASE_CMD + 152;

	public const ushort GC_ServerGroupInfo = ACHIEVEMENT_BASE_CMD + 153;

    public const ushort CG_CarnivalGetTaskListReq = ACHIEVEMENT_BASE_CMD + 154;

    public const ushort GC_CarnivalGetTaskListRst = ACHIEVEMENT_BASE_CMD + 155;

    public const ushort CG_CarnivalGetRoleTaskInfoReq = ACHIEVEMENT_BASE_CMD + 156;

    public const ushort GC_CarnivalGetRoleTaskInfoRst = ACHIEVEMENT_BASE_CMD + 157;

    public const ushort CG_CarnivalRewardReq = ACHIEVEMENT_BASE_CMD + 158;

    public const ushort GC_CarnivalRewardRst = ACHIEVEMENT_BASE_CMD + 159;

	public const ushort CG_AccountTokenReq = ACHIEVEMENT_BASE_CMD + 160;

	public const ushort GC_AccountServerNotiClient = ACHIEVEMENT_BASE_CMD + 161;

	/// <summary>
	/// The GC_ name comes first here (+ 162) and its CG_ counterpart follows at + 163, the reverse
	/// of the usual order.
	/// </summary>
	public const ushort GC_GetPurcharseLimitItem = ACHIEVEMENT_BASE_CMD + 162;

	public const ushort CG_GetPurcharseLimitItem = ACHIEVEMENT_BASE_CMD + 163;

	public const ushort CG_RevPurcharseItem = ACHIEVEMENT_BASE_CMD + 164;

	public const ushort GC_RevPurcharseItem = ACHIEVEMENT_BASE_CMD + 165;

	public const ushort CG_BeforeRechargeNoti = ACHIEVEMENT_BASE_CMD + 166;

	public const ushort CG_OpenValueableBoxReq = ACHIEVEMENT_BASE_CMD + 167;

	public const ushort GC_OpenValueableBoxRes = ACHIEVEMENT_BASE_CMD + 168;

	public const ushort CG_OpenValueableBoxBroadcast = ACHIEVEMENT_BASE_CMD + 169;

	public const ushort GC_OpenValueableBoxBroadcast = ACHIEVEMENT_BASE_CMD + 170;

	public const ushort CG_OpenValueableBoxInfoReq = ACHIEVEMENT_BASE_CMD + 171;

	public const ushort GC_OpenValueableBoxInfoRes = ACHIEVEMENT_BASE_CMD + 172;

	public const ushort GC_MobileCopyPlayerRagePoint = ACHIEVEMENT_BASE_CMD + 173;

	public const ushort CG_BuyMonthCardReq = ACHIEVEMENT_BASE_CMD + 174;

	public const ushort GC_BuyMonthCardRst = ACHIEVEMENT_BASE_CMD + 175;

	public const ushort CG_GetSelfEscortInfoReq = ACHIEVEMENT_BASE_CMD + 176;

	public const ushort GC_GetSelfEscortInfoRst = ACHIEVEMENT_BASE_CMD + 177;

	public const ushort CG_SelectEscortReq = ACHIEVEMENT_BASE_CMD + 178;

	public const ushort GC_SelectEscortRst = ACHIEVEMENT_BASE_CMD + 179;

	public const ushort CG_CancelSelectEscortReq = ACHIEVEMENT_BASE_CMD + 180;

	public const ushort GC_CancelSelectEscortRst = ACHIEVEMENT_BASE_CMD + 181;

	public const ushort CG_GetCanBePlunderListReq = ACHIEVEMENT_BASE_CMD + 182;

	public const ushort GC_GetCanBePlunderListRst = ACHIEVEMENT_BASE_CMD + 183;

	public const ushort CG_GetPlunderEscortInfoReq = ACHIEVEMENT_BASE_CMD + 184;

	public const ushort GC_GetPlunderEscortInfoRst = ACHIEVEMENT_BASE_CMD + 185;

	public const ushort GC_EscortObjChangeNtf = ACHIEVEMENT_BASE_CMD + 186;

	public const ushort GC_EscortResultNtf = ACHIEVEMENT_BASE_CMD + 187;

	public const ushort CG_PickEscortProgressRewardReq = ACHIEVEMENT_BASE_CMD + 188;

	public const ushort GC_PickEscortProgressRewardRst = ACHIEVEMENT_BASE_CMD + 189;

	public const ushort CG_StartEscortOrPlunderReq = ACHIEVEMENT_BASE_CMD + 190;

	public const ushort GC_StartEscortOrPlunderRst = ACHIEVEMENT_BASE_CMD + 191;

	public const ushort CG_MOBILE_PET_SOUL_QUICK_PLUNDER_REQ = ACHIEVEMENT_BASE_CMD + 192;

	public const ushort GC_MOBILE_PET_SOUL_QUICK_PLUNDER_RST = ACHIEVEMENT_BASE_CMD + 193;

	public const ushort CG_EscortUseInvincibleReq = ACHIEVEMENT_BASE_CMD + 194;

	public const ushort GC_EscortUseInvincibleRst = ACHIEVEMENT_BASE_CMD + 195;

	public const ushort GC_RechargeProductInfoRst = ACHIEVEMENT_BASE_CMD + 196;

	public const ushort GC_RechargeSuccessInfoNoti = ACHIEVEMENT_BASE_CMD + 197;

	public const ushort CG_RechargeOrderReq = ACHIEVEMENT_BASE_CMD + 198;

	public const ushort GC_RechargeOrderRst = ACHIEVEMENT_BASE_CMD + 199;

	public const ushort CG_MobileCopyPlayerRagePointReq = ACHIEVEMENT_BASE_CMD + 200;

    public const ushort GC_MobileDevilSquareAddTimeNoti = ACHIEVEMENT_BASE_CMD + 201;

    /// <summary>
    /// One request (+ 202) is followed by two GC_ codes, + 203 and + 204, so a single CG_ code can
    /// have more than one reply number.
    /// </summary>
    public const ushort CG_MobileExchangeItemReq = ACHIEVEMENT_BASE_CMD + 202;

    public const ushort GC_MobileExchangeItemGMRes = ACHIEVEMENT_BASE_CMD + 203;

    public const ushort GC_MobileExchangeItemRes = ACHIEVEMENT_BASE_CMD + 204;

    public const ushort GC_MobileExchangeInfoInPlayerRes = ACHIEVEMENT_BASE_CMD + 205;

    public const ushort CG_GoldenHallUseThunderReq = ACHIEVEMENT_BASE_CMD + 206;

    public const ushort GC_GoldenHallUseThunderRst = ACHIEVEMENT_BASE_CMD + 207;

    public const ushort CG_ExeMobileExchangeItemReq = ACHIEVEMENT_BASE_CMD + 208;

    public const ushort GC_ExeMobileExchangeItemRes = ACHIEVEMENT_BASE_CMD + 209;

    public const ushort CG_MobileGetGoldenBoxTimeReq = ACHIEVEMENT_BASE_CMD + 210;

    public const ushort GC_MobileGetGoldenBoxTimeRst = ACHIEVEMENT_BASE_CMD + 211;

    public const ushort CG_MobileDelGoldenBoxReq = ACHIEVEMENT_BASE_CMD + 212;

    public const ushort GC_MobileDelGoldenBoxRst = ACHIEVEMENT_BASE_CMD + 213;

    public const ushort CG_MobileGetGoldTreeInfoReq = ACHIEVEMENT_BASE_CMD + 214;

    public const ushort GC_MobileGetGoldTreeInfoRst = ACHIEVEMENT_BASE_CMD + 215;

    public const ushort CG_MobileGoldTreeBuyReq = ACHIEVEMENT_BASE_CMD + 216;

    public const ushort GC_MobileGoldTreeBuyRst = ACHIEVEMENT_BASE_CMD + 217;

    /// <summary>
    /// + 218 and + 219 are not taken by any name, and the numbering continues at + 220 (2020).
    /// </summary>
    public const ushort CG_MobileGetSupplicationReq = ACHIEVEMENT_BASE_CMD + 220;

    public const ushort GC_MobileGetSupplicationRst = ACHIEVEMENT_BASE_CMD + 221;

    public const ushort CG_MobileSupplicateReq = ACHIEVEMENT_BASE_CMD + 222;

    public const ushort GC_MobileSupplicateRst = ACHIEVEMENT_BASE_CMD + 223;

    public const ushort CG_MobileReopenSupplicationReq = ACHIEVEMENT_BASE_CMD + 224;

    public const ushort GC_MobileReopenSupplicationBoxRst = ACHIEVEMENT_BASE_CMD + 225;

	public const ushort GC_MobileNormalRedEnvelopeRes = ACHIEVEMENT_BASE_CMD + 226;

    public const ushort GC_MobileRedEnvelopeGMRes = ACHIEVEMENT_BASE_CMD + 227;

    public const ushort GC_MobileRedEnvelopeInfoInPlayerRes = ACHIEVEMENT_BASE_CMD + 228;

    public const ushort CG_SaveMobileRedEnvelopeReq = ACHIEVEMENT_BASE_CMD + 229;

    public const ushort GC_SaveMobileRedEnvelopeRes = ACHIEVEMENT_BASE_CMD + 230;

    public const ushort CG_GetMobileRedEnvelopeRewardReq = ACHIEVEMENT_BASE_CMD + 231;

    public const ushort GC_GetMobileRedEnvelopeRewardRes = ACHIEVEMENT_BASE_CMD + 232;

    public const ushort CG_GetBlueBuyRedCrystalInfoReq = ACHIEVEMENT_BASE_CMD + 233;

    public const ushort GC_GetBlueBuyRedCrystalInfoRst = ACHIEVEMENT_BASE_CMD + 234;

    public const ushort CG_BlueBuyRedCrystalReq = ACHIEVEMENT_BASE_CMD + 235;

    public const ushort GC_BlueBuyRedCrystalRst = ACHIEVEMENT_BASE_CMD + 236;

	public const ushort GC_OpenGoldenBoxRst = ACHIEVEMENT_BASE_CMD + 237;

	public const ushort CG_MobileRoleTitleListReq = ACHIEVEMENT_BASE_CMD + 238;

	public const ushort GC_MobileRoleTitleListRstBegin = ACHIEVEMENT_BASE_CMD + 239;

	public const ushort GC_MobileRoleTitleListRst = ACHIEVEMENT_BASE_CMD + 240;

	public const ushort GC_MobileRoleTitleListRstEnd = ACHIEVEMENT_BASE_CMD + 241;

	public const ushort CG_MobileRoleActiveTitleReq = ACHIEVEMENT_BASE_CMD + 242;

	public const ushort GC_MobileRoleActiveTitleRst = ACHIEVEMENT_BASE_CMD + 243;

	public const ushort GC_MobileRoleNewTitleNoti = ACHIEVEMENT_BASE_CMD + 244;

	public const ushort CG_MobileGetArtifactInfoReq = ACHIEVEMENT_BASE_CMD + 245;

	public const ushort GC_MobileGetArtifactInfoRst = ACHIEVEMENT_BASE_CMD + 246;

    public const ushort GC_MobileElemenBagRst = ACHIEVEMENT_BASE_CMD + 247;

    public const ushort CG_MobileArtifactUpReq = ACHIEVEMENT_BASE_CMD + 248;

    public const ushort GC_MobileArtifactUpRst = ACHIEVEMENT_BASE_CMD + 249;

    public const ushort CG_MobileArtifactRankUpReq = ACHIEVEMENT_BASE_CMD + 250;

    public const ushort GC_MobileArtifactRankUpRst = ACHIEVEMENT_BASE_CMD + 251;

    public const ushort CG_MobileArtifactSignetEquipElementReq = ACHIEVEMENT_BASE_CMD + 252;

    public const ushort GC_MobileArtifactSignetEquipElementRst = ACHIEVEMENT_BASE_CMD + 253;

    public const ushort CG_MobileArtifactSignetAddExpReq = ACHIEVEMENT_BASE_CMD + 254;

    public const ushort GC_MobileArtifactSignetAddExpRst = ACHIEVEMENT_BASE_CMD + 255;

    public const ushort CG_MobileArtifactSignetCompoundReq = ACHIEVEMENT_BASE_CMD + 256;

    public const ushort GC_MobileArtifactSignetCompoundRst = ACHIEVEMENT_BASE_CMD + 257;

    /// <summary>
    /// + 259 gives 2059. + 258 is not taken by any name, and the next achievement code jumps to +
    /// 1270 (3070).
    /// </summary>
    public const ushort CG_GetWingInfoReq = ACHIEVEMENT_BASE_CMD + 259;

	/// <summary>
	/// + 1270 gives 1800 + 1270 = 3070. The union buff codes run to + 1283, then the element-bag
	/// and recharge codes start at + 1290; + 1284 to + 1289 are not taken by any name.
	/// </summary>
	public const ushort CG_BuffInfoOfUnionReq = ACHIEVEMENT_BASE_CMD + 1270;

	public const ushort GC_BuffInfoOfUnionRes = ACHIEVEMENT_BASE_CMD + 1271;

	public const ushort GC_BuffInfoOfUnionInPlayerRes = ACHIEVEMENT_BASE_CMD + 1272;

	public const ushort CG_ActivityBuffOfUnionReq = ACHIEVEMENT_BASE_CMD + 1273;

	public const ushort GC_ActivityBuffOfUnionRes = ACHIEVEMENT_BASE_CMD + 1274;

	public const ushort CG_InventBuffOfUnionReq = ACHIEVEMENT_BASE_CMD + 1275;

	public const ushort GC_InventBuffOfUnionRes = ACHIEVEMENT_BASE_CMD + 1276;

	public const ushort CG_LevelUpBuffOfUnionReq = ACHIEVEMENT_BASE_CMD + 1277;

	public const ushort GC_LevelUpBuffOfUnionRes = ACHIEVEMENT_BASE_CMD + 1278;

	public const ushort CG_BuffInfoOfUnionInPlayerReq = ACHIEVEMENT_BASE_CMD + 1279;

    public const ushort CG_BuffOfUnionActivityRecordReq = ACHIEVEMENT_BASE_CMD + 1280;

    public const ushort GC_BuffOfUnionActivityRecordRes = ACHIEVEMENT_BASE_CMD + 1281;

	public const ushort CG_GMConfigVersionReq = ACHIEVEMENT_BASE_CMD + 1282;

	public const ushort GC_GMConfigVersionRes = ACHIEVEMENT_BASE_CMD + 1283;

	public const ushort CG_MobileElemenBagReq = ACHIEVEMENT_BASE_CMD + 1290;

	public const ushort CG_MolRechargeReq = ACHIEVEMENT_BASE_CMD + 1291;

	public const ushort GC_MolRechargeRst = ACHIEVEMENT_BASE_CMD + 1292;

	public const ushort CG_MolRechargeInfoReq = ACHIEVEMENT_BASE_CMD + 1293;

    public const ushort GC_MolRechargeInfoRst = ACHIEVEMENT_BASE_CMD + 1294;

    /// <summary>
    /// + 1300 to + 1303 give 3100 to 3103. The achievement block's highest ordinary code is + 1334
    /// (3134).
    /// </summary>
    public const ushort CG_MOBILE_NEW_RANK_LIST_REQ = ACHIEVEMENT_BASE_CMD + 1300;

    public const ushort GC_MOBILE_NEW_RANK_LIST_RST = ACHIEVEMENT_BASE_CMD + 1301;

    public const ushort CG_MOBILE_NEW_RANK_LIST_SELF_RANK_REQ = ACHIEVEMENT_BASE_CMD + 1302;

    public const ushort GC_MOBILE_NEW_RANK_LIST_SELF_RANK_RST = ACHIEVEMENT_BASE_CMD + 1303;
    
	public const ushort CG_GetRechargePointExchangeInfoReq = ACHIEVEMENT_BASE_CMD + 1304;

	public const ushort GC_GetRechargePointExchangeInfoRst = ACHIEVEMENT_BASE_CMD + 1305;

	public const ushort CG_RechargePointExchangeItemReq = ACHIEVEMENT_BASE_CMD + 1306;

	public const ushort GC_RechargePointExchangeItemRst = ACHIEVEMENT_BASE_CMD + 1307;

	/// <summary>
	/// A GC_ name ending in Req, at + 1308, with no CG_ partner next to it. + 1309 is not taken by
	/// any name in the class.
	/// </summary>
	public const ushort GC_EnterAbyssFirstReq = ACHIEVEMENT_BASE_CMD + 1308;

	public const ushort CG_AccountNamePassword = ACHIEVEMENT_BASE_CMD + 1310;

	public const ushort CG_AccountBindPlatformIDReq = ACHIEVEMENT_BASE_CMD + 1311;

	public const ushort GC_AccountBindPlatformIDRst = ACHIEVEMENT_BASE_CMD + 1312;

	public const ushort GC_CrossBattleHalidomNoti = ACHIEVEMENT_BASE_CMD + 1313;

	public const ushort GC_CrossBattlePlayerInfoNoti = ACHIEVEMENT_BASE_CMD + 1314;

	public const ushort CG_CrossBattlePlayerOpReq = ACHIEVEMENT_BASE_CMD + 1315;

	public const ushort GC_CrossBattlePlayerOpRst = ACHIEVEMENT_BASE_CMD + 1316;

	public const ushort GC_CrossBattlePlaceItemInfoNoti = ACHIEVEMENT_BASE_CMD + 1317;

	/// <summary>
	/// A lone CG_ code at + 1318 sits between cross-battle notices (+ 1317 and + 1319), so the
	/// cross-battle range is not made up only of cross-battle codes.
	/// </summary>
	public const ushort CG_Mobile5StarReq = ACHIEVEMENT_BASE_CMD + 1318;

	public const ushort GC_CrossBattleEndNoti = ACHIEVEMENT_BASE_CMD + 1319;

	public const ushort GC_CrossBattleKillInfoNoti = ACHIEVEMENT_BASE_CMD + 1320;

	public const ushort CG_CrossBattleStatusReq = ACHIEVEMENT_BASE_CMD + 1321;

	public const ushort GC_CrossBattleStatusRst = ACHIEVEMENT_BASE_CMD + 1322;

	public const ushort GC_CrossBattleEndPlayerInfoNoti = ACHIEVEMENT_BASE_CMD + 1323;

	public const ushort GC_CrossBattleGroupInfoNoti = ACHIEVEMENT_BASE_CMD + 1324;

	public const ushort GC_TitleInvalidNoti = ACHIEVEMENT_BASE_CMD + 1325;

	public const ushort CG_PIPGoogleOrderInfo = ACHIEVEMENT_BASE_CMD + 1326;

	public const ushort CG_PIPGoogleSignature = ACHIEVEMENT_BASE_CMD + 1327;

	public const ushort GC_CrossBattlePlayerKillInfoNoti = ACHIEVEMENT_BASE_CMD + 1328;

    /// <summary>
    /// The prefixes are reversed: GC_ ends in Req (+ 1329) and CG_ ends in Rst (+ 1330). Direction
    /// follows the prefix, not the suffix.
    /// </summary>
    public const ushort GC_MobileCopyMoveInfoCheckReq = ACHIEVEMENT_BASE_CMD + 1329;

    public const ushort CG_MobileCopyMoveInfoCheckRst = ACHIEVEMENT_BASE_CMD + 1330;

    public const ushort CG_DailyTaskActivenessInfoReq = ACHIEVEMENT_BASE_CMD + 1331;

    public const ushort GC_DailyTaskActivenessInfoRst = ACHIEVEMENT_BASE_CMD + 1332;

    public const ushort CG_DailyTaskActivenessRewardReq = ACHIEVEMENT_BASE_CMD + 1333;

    public const ushort GC_DailyTaskActivenessRewardRst = ACHIEVEMENT_BASE_CMD + 1334;

	/// <summary>
	/// WA_ requests pair with the next AW_ value, starting at 32768 + 1 = 32769. + 5, + 6, + 26 and
	/// + 27 are not taken by any name.
	/// </summary>
	public const ushort WA_KeepAliveReq_CMD = WEB_BASE_CMD + 1;

	public const ushort AW_KeepAliveRst_CMD = WEB_BASE_CMD + 2;

	public const ushort WA_QueryServerStatusReq_CMD = WEB_BASE_CMD + 3;

	public const ushort AW_QueryServerStatusRst_CMD = WEB_BASE_CMD + 4;

	public const ushort WA_ShutdownGameServerReq_CMD = WEB_BASE_CMD + 7;

	public const ushort AW_ShutdownGameServerRst_CMD = WEB_BASE_CMD + 8;

	public const ushort WA_StartupGameServerReq_CMD = WEB_BASE_CMD + 9;

	public const ushort AW_StartupGameServerRst_CMD = WEB_BASE_CMD + 10;

	public const ushort WA_DownloadGameServerReq_CMD = WEB_BASE_CMD + 11;

	public const ushort AW_DownloadGameServerRst_CMD = WEB_BASE_CMD + 12;

	public const ushort WA_DeployGameServerReq_CMD = WEB_BASE_CMD + 13;

	public const ushort AW_DeployGameServerRst_CMD = WEB_BASE_CMD + 14;

	public const ushort WA_CreateBroadcastReq_CMD = WEB_BASE_CMD + 15;

	public const ushort AW_CreateBroadcastRst_CMD = WEB_BASE_CMD + 16;

	public const ushort WA_QueryBroadcastReq_CMD = WEB_BASE_CMD + 17;

	public const ushort AW_QueryBroadcastRst_CMD = WEB_BASE_CMD + 18;

	/// <summary>
	/// A third AW_ code (+ 19) follows the broadcast query pair (+ 17 and + 18), so one WA_ request
	/// can have two AW_ reply numbers.
	/// </summary>
	public const ushort AW_BroadcastListRst_CMD = WEB_BASE_CMD + 19;

	public const ushort WA_DeleteBroadcastReq_CMD = WEB_BASE_CMD + 20;

	public const ushort AW_DeleteBroadcastRst_CMD = WEB_BASE_CMD + 21;

	public const ushort WA_KickOnePlayerReq_CMD = WEB_BASE_CMD + 22;

	public const ushort AW_KickOnePlayerRst_CMD = WEB_BASE_CMD + 23;

	public const ushort WA_KickAllPlayerReq_CMD = WEB_BASE_CMD + 24;

	public const ushort AW_KickAllPlayerRst_CMD = WEB_BASE_CMD + 25;

	public const ushort WA_QueryAccountInfoReq_CMD = WEB_BASE_CMD + 28;

	public const ushort AW_QueryAccountInfoRst_CMD = WEB_BASE_CMD + 29;

	public const ushort WA_QueryRoleInfoReq_CMD = WEB_BASE_CMD + 30;

	/// <summary>
	/// + 31 (Begin) to + 43 (End) bracket the section codes of one role query. ArtifactInfo (+
	/// 107), ElementBag (+ 110) and RechargePoint (+ 111) lie outside that span, so a check for
	/// Begin &lt; code &lt; End misses them.
	/// </summary>
	public const ushort AW_QueryRoleInfoRst_Begin_CMD = WEB_BASE_CMD + 31;

	public const ushort AW_QueryRoleInfoRst_Basic_CMD = WEB_BASE_CMD + 32;

	public const ushort AW_QueryRoleInfoRst_AstrologySys_CMD = WEB_BASE_CMD + 33;

	public const ushort AW_QueryRoleInfoRst_PetInfo_CMD = WEB_BASE_CMD + 34;

	public const ushort AW_QueryRoleInfoRst_MayaSys_CMD = WEB_BASE_CMD + 35;

	public const ushort AW_QueryRoleInfoRst_LevelState_CMD = WEB_BASE_CMD + 36;

	public const ushort AW_QueryRoleInfoRst_Qualifying_CMD = WEB_BASE_CMD + 37;

	public const ushort AW_QueryRoleInfoRst_BagPage_CMD = WEB_BASE_CMD + 38;

	public const ushort AW_QueryRoleInfoRst_EquipList_CMD = WEB_BASE_CMD + 39;

	public const ushort AW_QueryRoleInfoRst_TowerInfo_CMD = WEB_BASE_CMD + 40;

	public const ushort AW_QueryRoleInfoRst_TaskInfo_CMD = WEB_BASE_CMD + 41;

	public const ushort AW_QueryRoleInfoRst_UnionInfo_CMD = WEB_BASE_CMD + 42;

	public const ushort AW_QueryRoleInfoRst_End_CMD = WEB_BASE_CMD + 43;

	public const ushort WA_SendSysMailReq_CMD = WEB_BASE_CMD + 44;

	public const ushort AW_SendSysMailRst_CMD = WEB_BASE_CMD + 45;

	public const ushort WA_QueryPlayerOnlineReq_CMD = WEB_BASE_CMD + 46;

	public const ushort AW_QueryPlayerOnlineRst_CMD = WEB_BASE_CMD + 47;

	public const ushort WA_SetAccountLockChatReq_CMD = WEB_BASE_CMD + 48;

	public const ushort AW_SetAccountLockChatRst_CMD = WEB_BASE_CMD + 49;

	public const ushort WA_SetAccountLockLoginReq_CMD = WEB_BASE_CMD + 50;

	public const ushort AW_SetAccountLockLoginRst_CMD = WEB_BASE_CMD + 51;

	public const ushort WA_QueryFeedbackListReq_CMD = WEB_BASE_CMD + 52;

	public const ushort AW_QueryFeedbackListRst_CMD = WEB_BASE_CMD + 53;

	public const ushort WA_QueryActiveCodeReq_CMD = WEB_BASE_CMD + 54;

	public const ushort AW_QueryActiveCodeRst_CMD = WEB_BASE_CMD + 55;

	public const ushort WA_SetVerifyActiveCodeReq_CMD = WEB_BASE_CMD + 56;

	public const ushort AW_SetVerifyActiveCodeRst_CMD = WEB_BASE_CMD + 57;

	public const ushort WA_GetVerifyActiveCodeReq_CMD = WEB_BASE_CMD + 58;

	public const ushort AW_GetVerifyActiveCodeRst_CMD = WEB_BASE_CMD + 59;

	/// <summary>
	/// The log queries use a Req/Rst/End triple: one WA_ request, then two AW_ codes, for example +
	/// 60, + 61 and + 62.
	/// </summary>
	public const ushort WA_QryLog_AccountChgReq_CMD = WEB_BASE_CMD + 60;

	public const ushort AW_QryLog_AccountChgRst_CMD = WEB_BASE_CMD + 61;

	public const ushort AW_QryLog_AccountChgEnd_CMD = WEB_BASE_CMD + 62;

	public const ushort WA_QryLog_RolePropChgReq_CMD = WEB_BASE_CMD + 63;

	public const ushort AW_QryLog_RolePropChgRst_CMD = WEB_BASE_CMD + 64;

	public const ushort AW_QryLog_RolePropChgEnd_CMD = WEB_BASE_CMD + 65;

	public const ushort WA_SetRoleNameLockChatReq_CMD = WEB_BASE_CMD + 66;

	public const ushort AW_SetRoleNameLockChatRst_CMD = WEB_BASE_CMD + 67;

	public const ushort WA_GetLoginNoticeReq_CMD = WEB_BASE_CMD + 68;

	public const ushort AW_GetLoginNoticeRst_CMD = WEB_BASE_CMD + 69;

	public const ushort WA_SetLoginNoticeReq_CMD = WEB_BASE_CMD + 70;

	public const ushort AW_SetLoginNoticeRst_CMD = WEB_BASE_CMD + 71;

	/// <summary>
	/// The list-page queries follow the same triple shape, in four sets from + 72 to + 86. + 87 is
	/// a lone AW_ code.
	/// </summary>
	public const ushort WA_GetLockChatListPageReq_CMD = WEB_BASE_CMD + 72;

	public const ushort AW_GetLockChatListPageRst_CMD = WEB_BASE_CMD + 73;

	public const ushort AW_GetLockChatListPageEndRst_CMD = WEB_BASE_CMD + 74;

	public const ushort WA_GetLockLoginListPageReq_CMD = WEB_BASE_CMD + 75;

	public const ushort AW_GetLockLoginListPageRst_CMD = WEB_BASE_CMD + 76;

	public const ushort AW_GetLockLoginListPageEndRst_CMD = WEB_BASE_CMD + 77;

	public const ushort WA_GetRoleListPageReq_CMD = WEB_BASE_CMD + 78;

	public const ushort AW_GetRoleListPageRst_CMD = WEB_BASE_CMD + 79;

	public const ushort AW_GetRoleListPageEndRst_CMD = WEB_BASE_CMD + 80;

	public const ushort WA_GetAccountListPageReq_CMD = WEB_BASE_CMD + 81;

	public const ushort AW_GetAccountListPageRst_CMD = WEB_BASE_CMD + 82;

	public const ushort AW_GetAccountListPageEndRst_CMD = WEB_BASE_CMD + 83;

	public const ushort WA_GetRoleNameListPageReq_CMD = WEB_BASE_CMD + 84;

	public const ushort AW_GetRoleNameListPageRst_CMD = WEB_BASE_CMD + 85;

	public const ushort AW_GetRoleNameListPageEndRst_CMD = WEB_BASE_CMD + 86;

	public const ushort AW_ServerPushReq_CMD = WEB_BASE_CMD + 87;

	public const ushort WA_ChangeActionPointsReq_CMD = WEB_BASE_CMD + 88;

	public const ushort AW_ChangeActionPointsRst_CMD = WEB_BASE_CMD + 89;

	public const ushort WA_ResetSysForIDIPReq_CMD = WEB_BASE_CMD + 90;

	public const ushort AW_ResetSysForIDIPRes_CMD = WEB_BASE_CMD + 91;

    public const ushort WA_AddOperationActionTask_CMD = WEB_BASE_CMD + 92;

    public const ushort AW_AddOperationActionTask_CMD = WEB_BASE_CMD + 93;

    public const ushort WA_DeleteOperationActionTask_CMD = WEB_BASE_CMD + 94;

    public const ushort AW_DeleteOperationActionTask_CMD = WEB_BASE_CMD + 95;

    /// <summary>
    /// A lone AW_ code at + 96 with no WA_ request beside it. The carnival pairs resume at + 97.
    /// </summary>
    public const ushort AW_UploadRechargeInfo_CMD = WEB_BASE_CMD + 96;

	public const ushort WA_AddCarnivalTaskReq_CMD = WEB_BASE_CMD + 97;

	public const ushort AW_AddCarnivalTaskRes_CMD = WEB_BASE_CMD + 98;

	public const ushort WA_DeleteCarnivalTaskReq_CMD = WEB_BASE_CMD + 99;

	public const ushort AW_DeleteCarnivalTaskRes_CMD = WEB_BASE_CMD + 100;

	public const ushort WA_AddManualOrderReq_CMD = WEB_BASE_CMD + 101;

	public const ushort AW_AddManualOrderRes_CMD = WEB_BASE_CMD + 102;

	public const ushort WA_RestoreRoleReq_CMD = WEB_BASE_CMD + 103;

	public const ushort AW_RestoreRoleRes_CMD = WEB_BASE_CMD + 104;

	public const ushort WA_ReloadConfigReq_CMD = WEB_BASE_CMD + 105;

	public const ushort AW_ReloadConfigRes_CMD = WEB_BASE_CMD + 106;

	/// <summary>
	/// + 107 is another section of the role query whose Begin and End are + 31 and + 43. Any
	/// section check must list it on its own.
	/// </summary>
	public const ushort AW_QueryRoleInfoRst_ArtifactInfo_CMD = WEB_BASE_CMD + 107;

	public const ushort WA_SetTraceTgtInfoReq_CMD = WEB_BASE_CMD + 108;

	public const ushort AW_SetTraceTgtInfoRes_CMD = WEB_BASE_CMD + 109;

	public const ushort AW_QueryRoleInfoRst_ElementBag_CMD = WEB_BASE_CMD + 110;

    public const ushort AW_QueryRoleInfoRst_RechargePoint_CMD = WEB_BASE_CMD + 111;

	/// <summary>
	/// Bare literals, not offsets. Because BASE_CMD is 0 they share the plain-code numbering and
	/// fill 904 to 909, between the task codes 901 to 903 and the guide codes 911 to 917.
	/// </summary>
	public const ushort CGMobileSendFeedBackReq_CMD = 904;

	public const ushort GCMobileSendFeedBackRst_CMD = 905;

	public const ushort GCMobileNoticeLockLogin_CMD = 906;

	public const ushort GCMobileAcquireActiveCode_CMD = 907;

	public const ushort CGMobileVerifyActiveCodeReq_CMD = 908;

	public const ushort GCMobileVerifyActiveCodeRst_CMD = 909;

	/// <summary>
	/// 58 and 59 sit between the time codes (54 to 57) and the keep-alive pair (65 and 66) declared
	/// above.
	/// </summary>
	public const ushort GCPlayerKicked_CMD = BASE_CMD + 58;

	public const ushort GCSecurityInfo_CMD = BASE_CMD + 59;

	/// <summary>
	/// 4097 and 4098 lie above every code below WEB_BASE_CMD, the next highest being
	/// ACHIEVEMENT_BASE_CMD + 1334 = 3134.
	/// </summary>
	public const ushort TEST_MSG_1 = 4097;

	public const ushort TEST_MSG_2 = 4098;

	/// <summary>
	/// Literal 810 to 812 fill the gap between BASE_CMD + 809 and BASE_CMD + 820, and
	/// CG_PVPSOLO_FIGHTRST at 812 has no GC_ partner.
	/// </summary>
	public const ushort CG_MOBILECOPYTEAM_REQ = 810;

	public const ushort GC_MOBILECOPYTEAM_RST = 811;

	public const ushort CG_PVPSOLO_FIGHTRST = 812;

	/// <summary>
	/// 901 to 903 and 911 to 917 are literals in the same numbering as the BASE_CMD codes, sitting
	/// below the union block that starts at 1001.
	/// </summary>
	public const ushort CG_MOBILETASK_REQ = 901;

	public const ushort GC_MOBILETASK_RST = 902;

	public const ushort GC_MOBILE_CURRENT_TASKINFO = 903;

	public const ushort CG_MOBILE_GUIDE_FINISH = 911;

	public const ushort GC_MOBILE_GUIDE_FINISH_PRIZE = 912;

	public const ushort CG_MOBILE_MODIFY_ROLE_NAME_REQ = 913;

	public const ushort GC_MOBILE_MODIFY_ROLE_NAME_RST = 914;

	public const ushort GC_MOBILE_BIND_PLATFORM_ACCOUNT_NTF = 915;

	public const ushort CG_MOBILE_ABANDON_ROLES_REQ = 916;

	public const ushort GC_MOBILE_ABANDON_ROLES_RST = 917;

	/// <summary>
	/// The four highest codes in the class. Each CG_ value is even and its GC_ partner is the next
	/// odd number, the same request/reply adjacency used throughout.
	/// </summary>
	public const ushort CG_UDP_INFO = 39028;

	public const ushort GC_UDP_INFO = 39029;

	public const ushort CG_UDP_TEST1 = 39320;

	public const ushort GC_UDP_TEST1 = 39321;
}
