/*
 * Decodes messages the server sends to the client. Message classes derive from PackBaseSTC, record
 * their message id in the constructor through header or SetHeader, and usually override FromBin,
 * calling base.FromBin before reading their own fields. Element classes have a plain FromBin that
 * a containing message calls in turn. All reads advance one shared ByteArray cursor, so the order
 * of the Get_ calls is the wire layout: adding, removing or reordering a read shifts every field
 * after it. Lists read a ushort count and then that many elements, and several messages read a tag
 * byte first and decode only the branch it selects.
 */
using zenvodor.app.car;
using zenvodor.app.girl;
using zenvodor.app.task;
using zenvodor.app.activity;
using zenvodor.app.shop;
using zenvodor.app.unit;
using zenvodor.app.award;
using zenvodor.app.scene;
using zenvodor.app.item;
using zenvodor.app.chat;
using zenvodor.app.game_notice;
using Net;
using zenvodor.app.mail;
using zenvodor.app.treasure;
using zenvodor.app.team;
using zenvodor.app.rank;
using System.Collections.Generic;
using zenvodor.app.achievement;


namespace zenvodor.protocol
{
    #region 协议数据类型定义

    /// <summary>
    /// The outer class only groups the nested message and element types, so code elsewhere names
    /// them as ss2c.CharacterInfo, ss2c.EnterScene and so on.
    /// </summary>
    public class ss2c
    {
        #region 协议数据块相关

        #region LoginForm相关协议数据块

        /**
        @brief 角色基础信息
        */
        public class CharacterInfo : PackBaseSTC
        {
            /// <summary>
            /// Read as one uint straight after the base header and before the nested character
            /// record, so it has to stay first among this message's own fields.
            /// </summary>
            public uint last_login_ip = 0;

            /// <summary>
            /// Created up front so FromBin can fill the existing object in place; a fresh
            /// CharacterInfo never has a null char_info.
            /// </summary>
            public CharacterInfoForClient char_info = new CharacterInfoForClient();

            /// <summary>
            /// Each message constructor records the message id that this decoder belongs to; it
            /// changes no other state.
            /// </summary>
            public CharacterInfo()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO;
            }

            /// <summary>
            /// base.FromBin consumes the part that every message shares, then the login address,
            /// then whatever layout CharacterInfoForClient.FromBin reads.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out last_login_ip);

                char_info.FromBin(bin);
            }
        }
        /**
	    @brief	进入场景
	    */
        public class EnterScene : PackBaseSTC
        {
            /// <summary>
            /// Both nested blocks are allocated here and decoded in place, location first and the
            /// instance rules second.
            /// </summary>
            public Location location = new Location();
            public CreateInstanceRule instance_create_rules = new CreateInstanceRule();

            public EnterScene ()
            {   
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE;
            }

            /// <summary>
            /// The order location, then instance_create_rules, is the wire order; swapping the two
            /// calls would decode each block from the other's bytes.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                location.FromBin ( bin );
                instance_create_rules.FromBin ( bin );
            }
        }
        /**
        @brief  通知服务器角色数据已修改完毕
        */
        public class NotifyCharModification : PackBaseSTC
        {
            /// <summary>
            /// BUF_LEN only sizes the buffer allocated at construction; FromBin swaps in a new
            /// array, so it does not cap how many bytes are read.
            /// </summary>
            public enum ELimit
            {
                BUF_LEN = 4096,
            }

            /// <summary>
            /// Total block length read from the wire; FromBin derives the size of the modification
            /// buffer from it.
            /// </summary>
            public ushort length = 0;	/**< 数据块长度 */

            /// <summary>
            /// Count of modification flags. FromBin reads it but does not use it to size the
            /// buffer; the byte count comes from length alone.
            /// </summary>
            public ushort mod_count = 0;	/**< 修改的数据标记数量 limit::EMAX_MOD_COUNT */

            /// <summary>
            /// Starts as a 4096-byte array, but FromBin replaces it with whatever GetByteArray_
            /// returns for the computed size.
            /// </summary>
            public byte[] buffer = new byte[(int)ELimit.BUF_LEN];/**< 修改的数据标记 字节数 : mod_count * sizeof( ModifyType ) */

            public NotifyCharModification()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_NOTIFY_CHAR_MODIFICATION;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                // length must be read before mod_count because the buffer size below is computed
                // from it.
                bin.Get_(out length);
                bin.Get_(out mod_count);
                // The buffer size is length minus 14. For example, length 30 gives a 16-byte
                // buffer. A length under 14 goes negative and wraps in the ushort cast, so length
                // 10 becomes 65532.
                buffer = bin.GetByteArray_((ushort)(length - 10 - 2 - 2));//buffer size
            }
        };

        /**
	    @brief	发送CDKEY
	    */
        public class RepNewToken : PackBaseSTC
        {
            /// <summary>
            /// Starts empty, so the field is never null before a message has been decoded.
            /// </summary>
            public string token = string.Empty;

            public RepNewToken ()
            {   
                // Uses SetHeader with the enum value instead of casting it into header as most
                // other constructors do.
                SetHeader ( GameEvent.WebEvent.kMSGIDX_REP_NEW_TOKEN );
            }

            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                // The token is taken by GetStringData with a width of 33, so that width has to
                // match the field the server writes.
                token = bin.GetStringData ( 33 );
            }
        }
        #endregion
        #region BasicFrom相关协议数据块

        /**
        @brief	全局昵称初始化列表

        : EMSG_SC_GLOBAL_NAME_INIT_LIST
        : { uint char_idx, byte pic_id, char name[25] }
        */
        public class GlobalNameElem
        {
            /**
            @brief 转换
            */
            public  void FromBin ( ByteArray bin )
            {
                // Wire order is the character index as a uint, the picture id as a byte, then the
                // name field with a width of 25.
                bin.Get_ ( out char_idx );
                bin.Get_ ( out pic_id );
                char_name = bin.GetStringData ( 25 );
                // Regex \s removes every whitespace character, inner ones included, so a received
                // "Ann Lee" is stored as "AnnLee".
                char_name = System.Text.RegularExpressions.Regex.Replace ( char_name , @"\s" , string.Empty );
            }
            /// <summary>
            /// The three fields are declared after FromBin but filled by it. None has an
            /// initializer, so char_name is null until FromBin runs.
            /// </summary>
            public uint char_idx;

            public byte pic_id;

            public string char_name;
        };
        /**
        @brief	全局昵称初始化列表

        : EMSG_SC_GLOBAL_NAME_INIT_LIST
        : { uint char_idx, byte pic_id, char name[25] }
        */
        public class RepGlobalNameInitListBase : PackBaseSTC
        {
            /**
            @brief 得到第N项元素对象
            */
            public GlobalNameElem Get ( ushort index )
            {
                // Get checks the index against amount, not against the array length. Any index at
                // or past the decoded count returns null, and with amount 0 every index does.
                if ( index >= amount )
                {
                    return null;
                }

                // Slots beyond amount can still hold elements from an earlier decode of the same
                // instance, which is why callers should go through Get and not index elems
                // directly.
                return elems [ index ];
            }

            /// <summary>
            /// Raw flag read just before the count. Its meaning is left to the caller and is not
            /// interpreted here.
            /// </summary>
            public byte is_finish = 0;

            /** 列表数量*/
            public ushort amount = 0;

            /// <summary>
            /// Fixed at 25 slots. An amount above 25 makes the decode loop throw
            /// IndexOutOfRangeException at the 26th element.
            /// </summary>
            public GlobalNameElem [ ] elems = new GlobalNameElem[25];

            public RepGlobalNameInitListBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_NAME_INIT_LIST;
            }

            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                // is_finish comes before amount on the wire, so these two reads must stay in this
                // order.
                bin.Get_ ( out is_finish );

                bin.Get_ ( out amount );

                // Each slot gets a new GlobalNameElem, so nothing carries over from a previous
                // decode into the first amount entries.
                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new GlobalNameElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };
        #endregion
        #region CDTimerDlg相关协议数据块
        /// <summary>
        /// Fixed-layout element: a ushort type id followed by two uints, read with no count or tag.
        /// </summary>
        public class RepCdTimeListElem
        {
            public ushort type_idx;// 时间类型唯一id

            /// <summary>
            /// A uint on the wire, even though the existing comment lists only a few kinds of value
            /// for it.
            /// </summary>
            public uint cd_sort;// 冷却类型(消除类型，消当前页面显示，消全部相同类型的)

            /// <summary>
            /// Stored as received, with no conversion to another time unit.
            /// </summary>
            public uint cd_remain_time;// 剩余时间 单位：秒

            public RepCdTimeListElem()
            { }

            /// <summary>
            /// The read order type_idx, cd_sort, cd_remain_time is the wire order of each element.
            /// </summary>
            public void FromBin( ByteArray bin )
            {
                bin.Get_( out type_idx );
                bin.Get_(out cd_sort);
                bin.Get_(out cd_remain_time);
            }
        }

        /// <summary>
        /// 发送角色冷却时间信息
        /// </summary>
        public class RepCdTimeListBase : PackBaseSTC
        {
            /// <summary>
            /// The base class only fixes the message id. The variable-length subclass adds the
            /// count and the elements after the base fields.
            /// </summary>
            public RepCdTimeListBase()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_CD_TIME_LIST;
            }

            /// <summary>
            /// Adds nothing after base.FromBin, so for this message the list starts right after the
            /// shared header.
            /// </summary>
            public override void FromBin( ByteArray bin )
            {
                base.FromBin( bin );
            }
        }

        /// <summary>
        /// 可变长方式发送角色冷却时间信息
        /// </summary>
        public class VarLenStruct_RepCdTimeList : RepCdTimeListBase
        {
            /// <summary>
            /// Element count read by the subclass FromBin. Get treats it as the upper bound.
            /// </summary>
            public ushort amount = 0;//列表数量
            /// <summary>
            /// Fixed at 32 slots. A count above 32 throws IndexOutOfRangeException in the decode
            /// loop.
            /// </summary>
            public RepCdTimeListElem[] elems = new RepCdTimeListElem[32];

            public VarLenStruct_RepCdTimeList()
            {}

            /// <summary>
            /// Returns null for any index at or past amount, so stale slots from an earlier decode
            /// are never handed out.
            /// </summary>
            public RepCdTimeListElem Get(ushort index){
                if ( index >= amount ){
                    return null;
                }

                return elems[index];
            }

            /// <summary>
            /// Reads the count directly after the (empty) base fields, then one RepCdTimeListElem
            /// per entry.
            /// </summary>
            public override void FromBin( ByteArray bin )
            {
                base.FromBin( bin );
                bin.Get_(out amount);

                for ( uint i = 0; i < amount; ++i )
                {
                    elems[i] = new RepCdTimeListElem();
                    elems[i].FromBin(bin);
                }
            }
        };

        /// <summary>
        /// 发送角色冷却时间信息(定长方式)
        /// </summary>
        public class RepCdTimeList : VarLenStruct_RepCdTimeList
        { }
        #endregion
        #region 比赛用赛车相关协议数据块

        /**
        @brief	改装
        */
        public class SRaceCarModulePart
        {
            /**
            @brief  转换函数
            */
            public  void FromBin ( ByteArray bin )
            {
                // Two uints in the order type_idx, then exp. SRaceCarObjInfoClient reads ten of
                // these back to back.
                bin.Get_ ( out type_idx );
                bin.Get_ ( out exp );
            }

            /// <summary>
            /// Both fields start at 0 and are overwritten only by FromBin.
            /// </summary>
            public uint type_idx = 0;

            public uint exp = 0;

            public SRaceCarModulePart ()
            { }
        };

        /**
        @brief	单个部位的涂装
        */
        public class SRaceCarColorGroup
        {
            /**
            @brief 转换函数
            */
            public  void FromBin ( ByteArray bin )
            {
                // Full form: two colour bytes followed by the uint ageing time.
                bin.Get_ ( out color_1 );
                bin.Get_ ( out color_2 );
                bin.Get_ ( out ageing_time );
            }

            /// <summary>
            /// Short form without ageing_time. The ageing time then keeps its previous value, which
            /// is 0 on a new object, so each caller must pick the form the message actually
            /// carries.
            /// </summary>
            public void FromBin2(ByteArray bin)
            {
                bin.Get_ ( out color_1 );
                bin.Get_ ( out color_2 );
            }

            /// <summary>
            /// Colour values are kept as the raw bytes received; no table lookup happens here.
            /// </summary>
            public byte color_1 = 0;

            public byte color_2 = 0;

            public uint ageing_time = 0;

            public SRaceCarColorGroup ()
            { }
        };

        /**
        @brief	赛车涂装
        */
        public class SRaceCarColorInfo
        {
            /**
            @brief 转换函数
            */
            public  void FromBin ( ByteArray bin )
            {
                // The five groups are read in a fixed order, body_rim, both_sides, top,
                // front_cover, back_cover, and changing that order would assign colours to the
                // wrong parts.
                body_rim.FromBin ( bin );
                both_sides.FromBin ( bin );
                top.FromBin ( bin );
                front_cover.FromBin ( bin );
                back_cover.FromBin ( bin );
            }

            /// <summary>
            /// Same order as FromBin, but each group uses the short form, so no ageing times are
            /// read.
            /// </summary>
            public void FromBin2(ByteArray bin)
            {
                body_rim.FromBin2(bin);
                both_sides.FromBin2(bin);
                top.FromBin2(bin);
                front_cover.FromBin2(bin);
                back_cover.FromBin2(bin);
            }

            /// <summary>
            /// All five groups are allocated at construction, so both FromBin forms can write into
            /// them without null checks.
            /// </summary>
            public SRaceCarColorGroup body_rim = new SRaceCarColorGroup();

            //two sides
            public SRaceCarColorGroup both_sides = new SRaceCarColorGroup();

            public SRaceCarColorGroup top = new SRaceCarColorGroup();

            public SRaceCarColorGroup front_cover = new SRaceCarColorGroup();

            public SRaceCarColorGroup back_cover = new SRaceCarColorGroup();

            public SRaceCarColorInfo ()
            { }
        };

        /**
        @brief	发送赛车实例属性
        */
        public class SRaceCarObjInfoClient
        {
            /// <summary>
            /// The car id is a ulong and is read first, ahead of the template id.
            /// </summary>
            public ulong car_idx = 0;                                /**< 赛车ID */

            public uint template_idx = 0;                            /**< 模版ID */

            /// <summary>
            /// Not read by FromBin, so it keeps its initial value 0 after decoding.
            /// </summary>
            public uint color = 0;                                   /**< 赛车颜色 */

            /// <summary>
            /// Always five entries. FromBin fills all five without a count prefix, so this size and
            /// the loop bound of 5 must agree.
            /// </summary>
            public SRaceCarModulePart [ ] modules = new SRaceCarModulePart[ 5 ];     /**< 改装部件 */

            /// <summary>
            /// Same shape as modules: five type/exp pairs read directly after the five modules.
            /// </summary>
            public SRaceCarModulePart [ ] parts = new SRaceCarModulePart[ 5 ];      /**< 零件 */

            /// <summary>
            /// Decoded with the full colour form, so ageing times are included for this message.
            /// </summary>
            public SRaceCarColorInfo colorInfo = new SRaceCarColorInfo();

            public SRaceCarObjInfoClient ()
            { }

            /**
            @brief 转换函数
            */
            public  void FromBin ( ByteArray bin )
            {
                // car_idx (ulong), then template_idx (uint); color is skipped and the module
                // entries follow straight away.
                bin.Get_ ( out car_idx );
                bin.Get_ ( out template_idx );

                // A fixed five iterations with no count on the wire; a new SRaceCarModulePart
                // replaces each slot every decode.
                for ( int i = 0 ; i < 5 ; ++i )
                {
                    modules [ i ] = new SRaceCarModulePart ();
                    modules [ i ].FromBin ( bin );
                }

                // Parts follow the modules directly, also as exactly five entries.
                for ( int i = 0 ; i < 5 ; ++i )
                {
                    parts [ i ] = new SRaceCarModulePart ();
                    parts [ i ].FromBin ( bin );
                }

                // The colour block comes last and uses FromBin, not FromBin2, so each part's
                // ageing time is part of this record.
                colorInfo.FromBin ( bin );
            }
        };

        /**
        @brief	发送赛车列表
        */
        public class NotifyRaceCarListBase : PackBaseSTC
        {
            /// <summary>
            /// Raw byte read first among this message's fields and passed on without
            /// interpretation.
            /// </summary>
            public byte is_over = 0;

            /// <summary>
            /// A ulong car id read right after is_over; subclasses read their count after it.
            /// </summary>
            public ulong curr_race_car_idx = 0; /**< 当前最优赛车ID */

            public NotifyRaceCarListBase ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_RACE_CAR_LIST;
            }

            /// <summary>
            /// Reads is_over, then curr_race_car_idx, before any list data.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out is_over );

                bin.Get_ ( out curr_race_car_idx );
            }
        };

        /**
        @brief	以可变长方式发送赛车列表
        */
        public class VarLenStruct_NotifyRaceCarList : NotifyRaceCarListBase
        {
            /// <summary>
            /// Number of car records that follow. Get uses it as its bound.
            /// </summary>
            public ushort amount = 0;       /**< 数量 */

            /// <summary>
            /// Holds at most 16 cars. A larger amount throws IndexOutOfRangeException during
            /// decoding.
            /// </summary>
            public SRaceCarObjInfoClient [ ] elems = new SRaceCarObjInfoClient[ 16 ];

            public VarLenStruct_NotifyRaceCarList ()
            { }

            /**
            @brief 获取第index个元素
            */
            public  SRaceCarObjInfoClient Get ( ushort index )
            {
                // Indexes at or past amount return null instead of a leftover element.
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /**
            @brief 转换函数
            */
            public override void FromBin ( ByteArray bin )
            {
                // base.FromBin has already consumed is_over and curr_race_car_idx, so the count
                // read next sits after them.
                base.FromBin ( bin );

                bin.Get_ ( out amount );

                // Each entry is a full SRaceCarObjInfoClient, created fresh and decoded in
                // sequence.
                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new SRaceCarObjInfoClient ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	发送赛车列表(定长方式)
        */
        public class NotifyRaceCarList : VarLenStruct_NotifyRaceCarList
        {
            /// <summary>
            /// Adds nothing: decoding and Get come from VarLenStruct_NotifyRaceCarList.
            /// </summary>
            public NotifyRaceCarList ()
            { }
        };

        #region 涂装反馈

        /// <summary>
        /// 修改车辆涂装反馈块
        /// </summary>
        public class PaintRaceCarElemClientInfo
        {
            /// <summary>
            /// Position byte that precedes the same two colour bytes and uint ageing time that
            /// SRaceCarColorGroup holds.
            /// </summary>
            public byte pos = 0;

            public byte color_1 = 0;

            public byte color_2 = 0;

            public uint ageing_time = 0;

            public PaintRaceCarElemClientInfo()
            { }

            /// <summary>
            /// Wire order is pos, color_1, color_2, ageing_time.
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                bin.Get_(out pos);

                bin.Get_(out color_1);

                bin.Get_(out color_2);

                bin.Get_(out ageing_time);
            }
        }

        /// <summary>
        /// 赛车涂装反馈块
        /// </summary>
        public class NotifyRaceCarPaintingUpdate : PackBaseSTC
        {
            /// <summary>
            /// Raw byte read first and passed on without interpretation.
            /// </summary>
            public byte isOver = 0;

            /// <summary>
            /// A ulong car id read between isOver and the count.
            /// </summary>
            public ulong carId = 0;

            public ushort num = 0;

            /// <summary>
            /// FromBin appends to this list and never clears it, so decoding the same instance
            /// twice leaves the entries of both messages in it.
            /// </summary>
            public List<PaintRaceCarElemClientInfo> infoList = new List<PaintRaceCarElemClientInfo>();

            public NotifyRaceCarPaintingUpdate()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_RACE_CAR_PAINTING_UPDATE;
            }
            /// <summary>
            /// Reads isOver, carId and the ushort count, then that many paint entries.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out isOver);

                bin.Get_(out carId);

                bin.Get_(out num);

                // With num 0 the loop does not run and the list stays as it was; there is no fixed
                // capacity here, unlike the array-based lists.
                for (int i = 0; i < num; ++i)
                {
                    PaintRaceCarElemClientInfo ppp = new PaintRaceCarElemClientInfo();
                    ppp.FromBin(bin);
                    infoList.Add(ppp);
                }
            }
        }

        #endregion

        #region 装饰反馈

        /// <summary>
        /// 车辆装饰反馈块
        /// </summary>
        public class NotifyRaceCarDecalsFlag
        {
            /// <summary>
            /// One byte per decal index, followed by one byte of operation type.
            /// </summary>
            public byte decals_idx = 0;

            public byte opt_type = 0;

            public NotifyRaceCarDecalsFlag()
            { }

            /// <summary>
            /// Each element is exactly two bytes read in the order index, then operation type.
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                bin.Get_(out decals_idx);

                bin.Get_(out opt_type);
            }
        }

        /// <summary>
        /// 车辆装饰反馈列表
        /// </summary>
        public class NotifyRaceCarDecalsFlagUpdate : PackBaseSTC
        {
            public ushort num = 0;

            /// <summary>
            /// Appended to by FromBin without being cleared first, like the painting list above.
            /// </summary>
            public List<NotifyRaceCarDecalsFlag> infoList = new List<NotifyRaceCarDecalsFlag>();

            public NotifyRaceCarDecalsFlagUpdate()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                // The ushort count comes straight after the base header; each iteration appends
                // one two-byte element.
                bin.Get_(out num);
                for (int i = 0; i < num; ++i)
                {
                    NotifyRaceCarDecalsFlag ppp = new NotifyRaceCarDecalsFlag();
                    ppp.FromBin(bin);
                    infoList.Add(ppp);
                }
            }
        }

        #endregion

        /**
        @brief 车辆操作结果通知
        */
        public class NotifyRaceCarOptResult : PackBaseSTC
        {
            /// <summary>
            /// Stays at eRACE_OPT_ERR until FromBin overwrites it.
            /// </summary>
            public ERaceCarOptResult result = ERaceCarOptResult.eRACE_OPT_ERR;

            public NotifyRaceCarOptResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_RACE_CAR_OPT_RESULT;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                // The result is read as an int, not a byte like most enum fields here, and then
                // cast. A value with no matching enum member is kept as its number.
                int value;
                bin.Get_(out value);
                result = (ERaceCarOptResult)value;
            }
        }
        #endregion

        #region 竞赛相关
        /**
        @brief 发送ai赛车列表
        */
        public class NotifyAICarInfoBase : PackBaseSTC
        {
            /// <summary>
            /// Raw byte read first, before the template id.
            /// </summary>
            public byte is_finish = 0;

            public uint car_tmp_id = 0;                /**< AI赛车模版ID */
            /// <summary>
            /// Filled from a single byte in FromBin; the enum is stored from that byte, not read at
            /// its own size.
            /// </summary>
            public CompetitionType competition_type = CompetitionType.eNONE;

            public NotifyAICarInfoBase()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_AI_CAR_LIST;
            }

            /// <summary>
            /// Wire order is is_finish, car_tmp_id (uint), then the competition type byte.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out is_finish);

                bin.Get_(out car_tmp_id);

                byte ua;
                bin.Get_ ( out ua );
                competition_type = (CompetitionType)ua;
            }
        }

        /**
        @brief  以可变长方式发送AI赛车列表
        */
        public class NotifyAICarInfoList : NotifyAICarInfoBase
        {
            /// <summary>
            /// Count of AI entries read after the base fields.
            /// </summary>
            public ushort amount = 0;

            /// <summary>
            /// At most 20 AI entries. A larger count throws IndexOutOfRangeException in the loop.
            /// </summary>
            public SRaceCarAIInfoClient [ ] elems = new SRaceCarAIInfoClient[ 20 ];

            public NotifyAICarInfoList ()
            { }

            /// <summary>
            /// The element layout is whatever SRaceCarAIInfoClient.FromBin reads; this class only
            /// supplies the count and the order.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out amount );
                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new SRaceCarAIInfoClient ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };
        #endregion

        #region 活动相关
        /// <summary>
        /// Single-field message: one uint read after the base header.
        /// </summary>
        public class RepTotalOfferRewardTimes : PackBaseSTC
        {
            /// <summary>
            /// 角色悬赏次数
            /// </summary>
            public uint times = 0;

            public RepTotalOfferRewardTimes()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out times);
            }
        }
        #endregion

        #region 车神模式
        /// <summary>
        /// Single-byte result read after the base header.
        /// </summary>
        public class RepClassicalModelReward : PackBaseSTC
        {
            /// <summary>
            /// 0--否，1--是
            /// </summary>
            public byte is_success = 0;

            public RepClassicalModelReward()
            {
                // Sets the id through SetHeader instead of assigning header directly.
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_CLASSIACL_MODEL_REWARD);
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out is_success);
            }
        }
        #endregion

        #region 老虎机相关
        /**
        @brief	发送赛车实例属性
        */
        public class SRaceCarObjInfo
        {
            /// <summary>
            /// Flat record with no count or tag. FromBin reads the fields in declaration order, so
            /// new fields must go where the wire puts them.
            /// </summary>
            public uint template_idx = 0;       // 模版ID

            public byte quality = 0;            // 品质

            public uint color = 0;                                   /**< 赛车颜色 */

            public float hp_max = 0.0f;               // 最大耐久

            public float speed_up = 0.0f;               // 加速度

            public float speed_max = 0.0f;               // 最大速度

            /// <summary>
            /// The remaining stats are floats read one after another with no separators.
            /// </summary>
            public float speed_down = 0.0f;               // 制动速度 必要时可继续拆分(例如，handle, break)

            public float speed_up_extra = 0.0f;               // 漂移修正

            public float gas_capacity = 0.0f;               // 氮气最大容量

            public float gas_speed_time = 0.0f;               // 每次喷射氮气持续时间

            public float gas_sec_recover = 0.0f;

            public float hp_sec_recover = 0.0f;   // 每秒恢复/燃烧多少耐久

            public SRaceCarObjInfo ()
            { }

            /**
            @brief 转换函数
            */
            public  void FromBin ( ByteArray bin )
            {
                // Wire order: template_idx (uint), quality (byte), color (uint), then ten floats
                // from hp_max to hp_sec_recover.
                bin.Get_ ( out template_idx );
                bin.Get_ ( out quality );
                bin.Get_ ( out color );
                bin.Get_ ( out hp_max );
                bin.Get_ ( out  speed_up );
                bin.Get_ ( out speed_max );
                bin.Get_ ( out  speed_down );
                bin.Get_ ( out speed_up_extra );
                bin.Get_ ( out gas_capacity );
                bin.Get_ ( out gas_speed_time );
                bin.Get_ ( out gas_sec_recover );
                bin.Get_ ( out hp_sec_recover );
            }
        };
        #endregion

        #region 组队竞速相关
        /**
        @brief	队伍PVP列表
        {obj_id}:{char_idx}:{队伍数量}:{准备状态}:<如果是人>
                  char_id,pvp_car_info
             :<如果是AI>
                 ai_char_id,ai_car_info
        */
        public class PVPPlayerUnion
        {
            /// <summary>
            /// Selects which of the two records below FromBin fills; only one of them is decoded
            /// per element.
            /// </summary>
            public byte is_robot = 0;          /**< 0  玩家信息  1 机器人 */

            /// <summary>
            /// Both records are allocated up front, so the one not chosen by is_robot keeps its
            /// default contents.
            /// </summary>
            public RobotPlayerInfo robotInfo = new RobotPlayerInfo();

            public PvpPlayerCarInfo playerInfo = new PvpPlayerCarInfo();

            public PVPPlayerUnion ()
            { }

            /// <summary>
            /// Reads the tag byte, then decodes exactly one record depending on it.
            /// </summary>
            public  void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out is_robot );

                // Tag 0 reads the player record and tag 1 the robot record. Any other value reads
                // nothing more, so the next element in the list starts at the wrong place.
                if ( is_robot == 0 )
                {
                    playerInfo.FromBin ( bin );
                }
                else if ( is_robot == 1 )
                {
                    robotInfo.FromBin ( bin );
                }
            }
        }
        /// <summary>
        /// 玩家加入组队竞速结果
        /// </summary>
        public class RepCarrerChaterReward:PackBaseSTC
        {
            /// <summary>
            /// 0--否，1--是
            /// </summary>
            public byte is_success = 0;

            /// <summary>
            /// One byte after the base header holds the whole result.
            /// </summary>
            public RepCarrerChaterReward()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_CARRER_CHATER_REWARD;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out is_success);
            }
        }
        #endregion

        #region 转盘功能
        /**
        @brief 通知转盘奖励结果
        */
        public class RepTurnTableResult:PackBaseSTC
        {
            /**
            @brief 转盘奖励铜币
            */
            public uint add_copper = 0;

            /**
            @brief 倍数
            */
            public ushort multiple = 0;

            /// <summary>
            /// Reads add_copper (uint), then multiple (ushort).
            /// </summary>
            public RepTurnTableResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_TURN_TABLE_RESULT;
            }

            public override void FromBin ( ByteArray bin )
            {
                base.FromBin(bin);
                bin.Get_ ( out add_copper );

                bin.Get_ ( out multiple );
            }
        }
        #endregion
        #region  PackBagDlg相关协议数据块

        /**
        @brief	角色实例操作返回结果
        */
        public class RepItemOperationResultBase : PackBaseSTC
        {
            /// <summary>
            /// Decoded from one byte in FromBin; subclasses read their list after it.
            /// </summary>
            public ItemAction action = ItemAction.ITEM_ACTION_NONE;/**< 角色实例操作动作( Item Action ) */

            public RepItemOperationResultBase ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT;
            }

            /**
            @brief 转换函数
            */
            public override void FromBin ( ByteArray bin )
            {
                // The action byte is the only field this base reads after the header.
                base.FromBin ( bin );
                byte ua;
                bin.Get_ ( out ua );
                action = ( ItemAction )ua;
            }
        };

        /**
        @brief	实例操作数据 -> 追加物品
        */
        public class ItemOperationAddItem
        {
            /// <summary>
            /// Set by its initializer only. The type byte on the wire is read by
            /// RepItemOperationResultElem, not here.
            /// </summary>
            public ItemOperationType op_type = ItemOperationType.ITEM_OPERATION_TYPE_ADD_ITEM;

            /**
            @brief 转换
            */
            public  void FromBin ( ByteArray bin )
            {
                // Reads the unit id, then a group byte, then the item record, in this order.
                unitID.FromBin(bin);

                // NotifyItemListElem.FromBin does not read a group, so the group byte is read here
                // and stored into item_info before the record is decoded.
                byte ua;
                bin.Get_ ( out ua );
                item_info.group = ua;
                item_info.FromBin ( bin );
            }

            public UnitID unitID = new UnitID();
            public NotifyItemListElem item_info = new NotifyItemListElem();
        };

        /**
        @brief	实例操作结果数据 -> 修改物品数量
        */
        public class ItemOperationAmountUpdate
        {
            /// <summary>
            /// Fixed by its initializer and never read from the wire; the selecting byte is
            /// consumed by RepItemOperationResultElem.
            /// </summary>
            private ItemOperationType op_type = ItemOperationType.ITEM_OPERATION_TYPE_AMOUNT_UPDATE;// 实例操作类型( Item Operation Type )

            /**
            @brief 转换
            */
            public  void FromBin ( ByteArray bin )
            {
                // Wire order: unit id, group byte, slot (ushort), item type (uint), stack count
                // (ushort).
                obj_id.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                group = ( ItemGroupID )ua;

                bin.Get_ ( out slot );
                bin.Get_ ( out item_type_idx );
                bin.Get_ ( out stackable_count );
            }

            public ItemGroupID group;

            public ushort slot = 0;

            public uint item_type_idx = 0;

            public ushort stackable_count = 0;

            public UnitID obj_id = new UnitID();
        };

        /**
        @brief	实例操作结果数据 -> 实例物品位置更新
        */
        public class ItemOperationPositionUpdate
        {
            /// <summary>
            /// Fixed by its initializer; the tag byte has already been consumed by the caller.
            /// </summary>
            private ItemOperationType op_type = ItemOperationType.ITEM_OPERATION_TYPE_POSITION_CHANGE;

            public ItemGroupID src_group;

            public ushort src_slot = 0;

            public ItemGroupID dst_group;

            public ushort dst_slot = 0;

            /**
            @brief 转换
            */
            public  void FromBin ( ByteArray bin )
            {
                // Source unit, group and slot come first, followed by the same three fields for
                // the destination.
                src_unit.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                src_group = ( ItemGroupID )ua;

                bin.Get_ ( out src_slot );

                // The destination block starts right after src_slot; the two blocks have the same
                // layout.
                dst_unit.FromBin(bin);

                byte ub;
                bin.Get_ ( out ub );
                dst_group = ( ItemGroupID )ub;

                bin.Get_ ( out dst_slot );
            }

            public UnitID src_unit = new UnitID();

            public UnitID dst_unit = new UnitID();
        };

        /**
        @brief	实例操作结果数据 -> 更新物品数据
        */
        public class ItemOperationDataUpdate
        {
            /// <summary>
            /// Fixed by its initializer, like the other operation records.
            /// </summary>
            private ItemOperationType op_type = ItemOperationType.ITEM_OPERATION_TYPE_DATA_CHANGE;

            /**
            @brief 转换
            */
            public  void FromBin ( ByteArray bin )
            {
                // Same shape as ItemOperationAddItem: unit id, then a group byte stored into
                // item_info, then the item record.
                unitID.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                item_info.group = ua;

                item_info.FromBin ( bin );
            }

            public UnitID unitID = new UnitID();

            public NotifyItemListElem item_info = new NotifyItemListElem();
        }

        /**
        @brief	通知客户端物品栏（物品列表）
        */
        public class RepItemOperationResultElem
        {
            /// <summary>
            /// Set from the tag byte in FromBin and decides which of the four sub-records below
            /// holds valid data.
            /// </summary>
            public ItemOperationType op_type;
            /// <summary>
            /// Every element takes exactly 27 bytes on the wire, whatever its type; FromBin pads up
            /// to this width after decoding.
            /// </summary>
            public int maxByte = 27;
            /// <summary>
            /// All four sub-records are allocated up front. Only the one chosen by op_type is
            /// filled, and the others keep their defaults.
            /// </summary>
            public ItemOperationAddItem add_item = new ItemOperationAddItem();                /**< 结果数据 -> 追加物品 */

            public ItemOperationAmountUpdate update_amount = new ItemOperationAmountUpdate();           /**< 结果数据 -> 修改物品数量 */

            public ItemOperationPositionUpdate move_item = new ItemOperationPositionUpdate();              /**< 结果数据 -> 实例物品位置更新 */

            public ItemOperationDataUpdate item_data = new ItemOperationDataUpdate();                /**< 结果数据 -> 更新物品数据 */

            public RepItemOperationResultElem ()
            {
            }

            /**
            @brief 转换函数
            */
            public  void FromBin ( ByteArray bin )
            {
                byte ua;
                // The read position is saved before the tag byte, so the padding below counts the
                // tag as part of the element's 27 bytes.
                int currP = bin.mRP;
                bin.Get_ ( out ua );
                op_type = ( ItemOperationType )ua;

                // An unknown tag decodes no sub-record. The padding step then skips the remaining
                // 26 bytes, so the next element still starts in the right place.
                switch ( op_type )
                {
                    case ItemOperationType.ITEM_OPERATION_TYPE_ADD_ITEM:
                        add_item.FromBin ( bin );
                        break;

                    case ItemOperationType.ITEM_OPERATION_TYPE_AMOUNT_UPDATE:
                        update_amount.FromBin ( bin );
                        break;

                    case ItemOperationType.ITEM_OPERATION_TYPE_POSITION_CHANGE:
                        move_item.FromBin ( bin );
                        break;

                    case ItemOperationType.ITEM_OPERATION_TYPE_DATA_CHANGE:
                        item_data.FromBin ( bin );
                        break;
                }
                // Padding: gap is 27 minus the bytes consumed. If the tag and an amount update
                // took 10 bytes, gap is 17 and the cursor moves 17 further. A sub-record longer
                // than 27 bytes makes gap negative, and the byte cast turns -1 into 255.
                int plusP = bin.mRP;
                int gap = maxByte - (plusP- currP);
                bin.Move((byte)gap);
            }
        };

        /**
        @brief	以可编长方式发送实例操作
        */
        public class RepItemOperationResult : RepItemOperationResultBase
        {
            /// <summary>
            /// Count of fixed-width operation elements that follow the action byte.
            /// </summary>
            public ushort amount = 0;

            /// <summary>
            /// Up to 32 elements. A larger count throws IndexOutOfRangeException while decoding.
            /// </summary>
            public RepItemOperationResultElem [ ] elems = new RepItemOperationResultElem[ 32 ];

            public RepItemOperationResult ()
            {
            }

            /// <summary>
            /// Returns null past amount, so leftover elements from an earlier decode are not
            /// exposed.
            /// </summary>
            public RepItemOperationResultElem Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /**
            @brief 转换函数
            */
            public override void FromBin ( ByteArray bin )
            {
                // The action byte is read by the base, then the count, then amount elements of 27
                // bytes each.
                base.FromBin ( bin );
                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new RepItemOperationResultElem ();

                    elems [ i ].FromBin ( bin );
                }
            }


        };

        /**
        @brief	角色的装备、物品栏数据
        */
        public class NotifyItemListBase : PackBaseSTC
        {
            /// <summary>
            /// Read from one byte and cast, so a value outside ItemGroupID is kept as its number.
            /// </summary>
            public ItemGroupID group;

            /// <summary>
            /// Read right after group as a single byte.
            /// </summary>
            public byte warehouse_bag_slot_count = 0;

            public NotifyItemListBase ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_NOTIFY_ITEM_LIST;
            }

            /**
            @brief 转换函数
            */
            public override void FromBin ( ByteArray bin )
            {
                // Wire order: group byte, then warehouse_bag_slot_count. Subclasses read their
                // count after these two.
                base.FromBin ( bin );
                byte ua;
                bin.Get_ ( out ua );
                group = ( ItemGroupID )ua;

                bin.Get_ ( out warehouse_bag_slot_count );
            }
        };

        /**
        @brief   以可变长方式发送角色的装备、物品栏数据
        */
        public class NotifyItemList : NotifyItemListBase
        {
            /// <summary>
            /// Number of item records that follow.
            /// </summary>
            public ushort amount = 0;

            /// <summary>
            /// Holds at most 100 items. A larger amount throws IndexOutOfRangeException in the
            /// decode loop.
            /// </summary>
            public NotifyItemListElem [ ] elems = new NotifyItemListElem[ 100 ];

            public NotifyItemList ()
            {
            }

            /// <summary>
            /// Indexes at or past amount return null.
            /// </summary>
            public NotifyItemListElem Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /**
            @brief 转换函数
            */
            public override void FromBin ( ByteArray bin )
            {
                // List items are decoded with NotifyItemListElem.FromBin, which does not set
                // group, so for this message each element's group stays IG_INVALID.
                base.FromBin ( bin );
                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new NotifyItemListElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        }

        /**
        @brief	物品栏(装备栏)数据
        */
        public class NotifyItemListElem
        {
            /// <summary>
            /// First field on the wire and the only one that ToBin writes back.
            /// </summary>
            public ushort slot_idx = 0;

            public uint item_type_idx = 0;

            /// <summary>
            /// Declared as uint, but FromBin reads a ushort and widens it, so values never exceed
            /// 65535.
            /// </summary>
            public uint amount = 0;

            public uint item_flag = 0;

            public uint exp = 0;

            /// <summary>
            /// Not read by FromBin. The item operation records set it from a preceding byte, and
            /// otherwise it stays IG_INVALID.
            /// </summary>
            public byte group = ( byte )ItemGroupID.IG_INVALID;

            public NotifyItemListElem () { }

            /**
            @brief 转换函数
            */
            public void FromBin ( ByteArray bin )
            {
                // Wire order: slot_idx (ushort), item_type_idx (uint), amount (ushort), item_flag
                // (uint), exp (uint).
                bin.Get_ ( out slot_idx );
                bin.Get_ ( out item_type_idx );
                // The temporary ushort makes the read consume the wire's two-byte count before it
                // is stored in the wider field.
                ushort tmpushort = 0;
                bin.Get_ ( out tmpushort );
                amount = tmpushort;
                bin.Get_ ( out item_flag );
                bin.Get_ ( out exp );
            }

            /**
             * @brief 打包二进制块(不包括邮件、拍卖中的物品)
             * @detail 格式： slot_idx
             */
            public  byte [ ] ToBin ()
            {
                // Builds a new buffer holding only slot_idx and returns its bytes; the other
                // fields are not written.
                ByteArray bin = new ByteArray ();
                bin.Put ( slot_idx );
                return bin.GetData ();
            }
        };
        #endregion

        #region TreasureBoxDlg相关协议数据块

        /**
        @brief	发送宝箱珍藏列表
        */
        public class RepChestEffectBase : PackBaseSTC
        {
            /// <summary>
            /// The base only fixes the message id. The list subclass reads the count right after
            /// the header.
            /// </summary>
            public RepChestEffectBase ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_CHEST_EFFECT_LIST;
            }

            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
            }
        };

        /**
        @brief 发送珍藏列表的元素
        */
        public class RepCheskEffectElem
        {
            /// <summary>
            /// Decides whether FromBin reads the extra effect_expend field.
            /// </summary>
            public UseEffectType effect_type = UseEffectType.USE_ITEM_EFFECT_NULL;                  /**< 物品结果效果类型 */

            public uint effect_value = 0;                 /**< 效果值 */

            public ushort effect_expend = 0;                /**< 追加扣除的物品(宝箱物品) */

            public RepCheskEffectElem ()
            {}

            /// <summary>
            /// Elements have variable length: type byte and uint value, plus a ushort only when the
            /// type is USE_ITEM_EFFECT_SPECIFY_ITEM. For any other type effect_expend keeps its
            /// previous value, which is 0 on a new element.
            /// </summary>
            public  void FromBin ( ByteArray bin )
            {
                byte ua;
                bin.Get_ ( out ua );
                effect_type = ( UseEffectType )ua;
                bin.Get_ ( out effect_value );
                if ( effect_type == UseEffectType.USE_ITEM_EFFECT_SPECIFY_ITEM )
                {
                    bin.Get_ ( out effect_expend );
                }
            }
        }
        /**
        @brief	以可变长方式发送宝箱珍藏列表
        */
        public class RepChestEffectList : RepChestEffectBase
        {
            /// <summary>
            /// Count of effect elements following the header.
            /// </summary>
            public ushort amount = 0;

            /// <summary>
            /// At most 32 elements. More throws IndexOutOfRangeException during decoding.
            /// </summary>
            public RepCheskEffectElem [ ] elems = new RepCheskEffectElem[ 32 ];

            public RepChestEffectList ()
            { }

            /// <summary>
            /// Returns null for indexes at or past amount.
            /// </summary>
            public RepCheskEffectElem Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /// <summary>
            /// Elements are read back to back. Because their length depends on each type byte, they
            /// must be decoded in order and cannot be skipped to by offset.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new RepCheskEffectElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };
        #endregion

        #region Team及Girl相关

        /**
        @brief	女神基础数据(基本数据块)
        */
        public class NotifyCarGirlListBase : PackBaseSTC
        {
            /// <summary>
            /// A uint read first after the header, ahead of the status byte.
            /// </summary>
            public uint curr_girl_id = 0;               /**< 当前女神ID 如果为 Invalid_TempID 表示当前角色未配备女神*/
            /// <summary>
            /// Defaults to the failure value and is replaced by the decoded byte.
            /// </summary>
            public OptResultType status = OptResultType.eCarGirl_Opt_Fail;
            public NotifyCarGirlListBase ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST;
                curr_girl_id = 0;
            }

            /// <summary>
            /// Wire order: curr_girl_id (uint), then status (byte).
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out curr_girl_id );

                byte ua;
                bin.Get_ ( out ua );
                status = ( OptResultType )ua;
            }
        };

        /**
        @brief	以可变长方式发送女神数据块
        */
        public class NotifyCarGirlList : NotifyCarGirlListBase
        {
            /// <summary>
            /// Count of girl records after the base fields.
            /// </summary>
            public ushort amount = 0;                   /**< 数量 */

            /// <summary>
            /// Only 8 slots. An amount above 8 throws IndexOutOfRangeException in the loop.
            /// </summary>
            public SCarGirlInfoClient [ ] elems = new SCarGirlInfoClient[ 8 ];

            public NotifyCarGirlList ()
            {
            }

            /// <summary>
            /// Returns null for indexes at or past amount.
            /// </summary>
            public SCarGirlInfoClient Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /// <summary>
            /// The base reads the current id and status, then this reads the count and that many
            /// SCarGirlInfoClient records.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new SCarGirlInfoClient ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	客户端女神数据块
        */
        public class SCarGirlInfoClient
        {
            public uint mainID = 0;                         // 女神模板ID CarGirl.excel主ID(4位)
            /// <summary>
            /// Not on the wire. FromBin computes it from mainID and level after both have been
            /// read.
            /// </summary>
            public uint ID = 0;                           // 女神数据表加载时生成的FID
            public byte lockState = 0;                      //  女神解锁状态 回报->0  锁定，1  解除，2  未解锁
            public byte level = 0;                          // 女神等级
            public uint exp = 0;                            // 女神当前等级的经验值
            public uint timeliness = 0;                     // 单位是天
            public ushort times = 0;                      //剩余使用次数 只在单次数的时用，按天的是0
            public byte timeliness_type = 0;                // 0 按天算，1按使用次数算

            public SCarGirlInfoClient ()
            { }

            /**
            @brief 转换函数
            */
            public  void FromBin ( ByteArray bin )
            {
                // Wire order: mainID (uint), lockState, level (bytes), exp, timeliness (uints),
                // times (ushort), timeliness_type (byte).
                bin.Get_ ( out mainID );
                bin.Get_ ( out lockState );
                bin.Get_ ( out level );
                bin.Get_ ( out exp );
                bin.Get_ ( out timeliness );
                bin.Get_ ( out times );
                bin.Get_ ( out timeliness_type );

                // ID joins mainID's digits with level padded to two digits. mainID 1203 at level 5
                // gives "120305", so 120305, and level 12 gives 120312. Levels of 100 or more add
                // three digits, and a mainID too large for the joined number to fit a uint makes
                // uint.Parse throw OverflowException.
                ID = uint.Parse ( mainID.ToString() + ( level.ToString().Length == 1 ? "0" + level : level.ToString() ) );
            }
        };

        /**
        @brief   女神操作结果
        */
        public class NotifyCarGirlOptResult : PackBaseSTC
        {
            /// <summary>
            /// Starts at the failure value and is set from the first byte in FromBin.
            /// </summary>
            public ECarGirlOptResult result = ECarGirlOptResult.ECarGirl_Opt_Fail;

            public uint new_girl_id = 0;

            public NotifyCarGirlOptResult ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_CAR_GIRL_OPT_RESULT;
                result = ECarGirlOptResult.ECarGirl_Opt_Fail;
            }

            /// <summary>
            /// The result byte precedes new_girl_id on the wire, so it is held in ua and cast only
            /// after the id has been read.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                byte ua;
                bin.Get_ ( out ua );
                bin.Get_ ( out new_girl_id );

                result = ( ECarGirlOptResult )ua;
            }
        };
        #endregion
        #region TreasureDlg相关协议数据块


        /**
        @brief	抽奖操作结果
        */
        public class RepTreasureResult : PackBaseSTC
        {
            public TreasureResultType result_type;

            public ushort lattice_index;

            /// <summary>
            /// 客户端初始化
            /// </summary>
            public RepTreasureResult()
            {
                // Sets only the message id; the fields are left at their defaults until decoding.
                header = (ushort)GameEvent.WebEvent.kMSGIDX_TREASURE_RESULT;
            }

            /// <summary>
            /// 客服端解包
            /// </summary>
            /// <param name="bin"></param>
            public  void FromBin ( ByteArray bin )
            {
                base.FromBin(bin);
                byte ua;
                // One result byte, then the ushort lattice_index.
                bin.Get_ ( out ua );
                result_type = ( TreasureResultType )ua;

                bin.Get_ ( out lattice_index );
            }
        }
        #endregion

        #region 大喇叭用的合成item
        /// <summary>
        /// Fixed pair of uints: item type, then count.
        /// </summary>
        public class Compose_item
        {
            public uint item_type_idx = 0;

            public uint item_count = 0;

            /**
            @brief  默认构造函数
            */
            public Compose_item ()
            { }

            /**
            @brief	转换
            */
            public  void FromBin ( ByteArray bin )
            {
                // Reads the item type first, then the count.
                bin.Get_ ( out item_type_idx );
                bin.Get_ ( out item_count );
            }
        };

        /**
        @brief	客户端使用物品效果通知
        */
        public class RepItemShowResult : PackBaseSTC
        {
            /// <summary>
            /// Decoded from the first byte after the header.
            /// </summary>
            public ItemAction action_type;                                  /**< 道具执行动作 */

            public InventoryError err_type;                                     /**< 错误类型 */

            /// <summary>
            /// Filled only when the result reports success for a compose or handcraft action;
            /// otherwise it keeps its defaults.
            /// </summary>
            public Compose_item composeItem = new Compose_item();                                  /**< 如果是合成道具 则发送 合成 PS: 宝箱用其他消息 */

            /**
            @brief 初始化
            */
            public RepItemShowResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_ITEM_CLIENT_RESULT;
            }

            /**
            @brief 转换
            */
            public void FromBin(ByteArray bin)
            {
                // Reads two bytes, action then error, and decodes the trailing compose record only
                // under the conditions below.
                base.FromBin(bin);
                byte ua;
                bin.Get_ ( out ua );
                action_type = ( ItemAction )ua;
                bin.Get_ ( out ua );
                err_type = (InventoryError)ua;
                // Error code 0 is treated as success; any non-zero error ends the message after
                // the two bytes.
                if( (byte)err_type == 0 )
                {
                    // Only compose and handcraft actions carry the compose record. Every other
                    // action ends the message after the two bytes.
                    switch ( action_type )
                    {
                        case ItemAction.ITEM_ACTION_COMPOSE:
                        case ItemAction.ITEM_ACTION_HANDCRAFT:
                            composeItem.FromBin ( bin );
                            break;
                            
                    }
                }
            }
        }
        #endregion

        #region ARCHIEVAMENT 成就发送相关

        /**
        @brief	成就(基础数据块)
        */
        public class RepShowAchievementListBase:PackBaseSTC
        {
            /// <summary>
            /// The base only fixes the message id. The list subclass reads the count right after
            /// the header.
            /// </summary>
            public RepShowAchievementListBase()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
            }
        }

        /**
        @brief	以可变长方式发送成就
        */
        public class RepShowAchievementList:RepShowAchievementListBase
        {
            /// <summary>
            /// Count of achievement records after the header.
            /// </summary>
            public ushort amount = 0;	/**< 数量 */
            /// <summary>
            /// At most 32 records. More throws IndexOutOfRangeException while decoding.
            /// </summary>
            public BinAchievementData2C [ ] elems = new BinAchievementData2C[ 32 ];

            public RepShowAchievementList ()
            { }

            /// <summary>
            /// Returns null for indexes at or past amount.
            /// </summary>
            public BinAchievementData2C Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /// <summary>
            /// Each record has the fixed layout read by BinAchievementData2C.FromBin.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin(bin);

                bin.Get_(out amount);

                for (uint i = 0;i < amount ; ++i)
                {
                    elems[i] = new BinAchievementData2C();
                    elems[i].FromBin(bin);
                }
            }
        }

        /**
        @brief	二进制的监听事件Copy到客户端
        */
        public class BinAchievementData2C
        {
            public byte type = 0;			/**< 成就类型 AchievementType */

            /// <summary>
            /// Stored as received; the bits are not split apart here.
            /// </summary>
            public byte drawAwardFlag = 0;		/**< 已领取冲级奖励的标志位，共四位，每次领取一个对应的位置位 */

            public uint progress_count = 0;			/**< 完成次数 */

            public byte achievement_stage = 0;  /**< 当前成就阶段 by_me */

            public BinAchievementData2C ()
            { }

            /// <summary>
            /// Wire order is type, progress_count, achievement_stage, drawAwardFlag, which differs
            /// from the declaration order above. Follow FromBin when changing the layout.
            /// </summary>
            public  void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out type );

                bin.Get_ ( out progress_count );
                bin.Get_ ( out achievement_stage );
                bin.Get_ ( out drawAwardFlag );
            }
        };

        /// <summary>
        /// Change message whose payload after the type and event bytes depends on the event.
        /// </summary>
        public class RepAchievementChange:PackBaseSTC
        {
            public byte type = 0;            /**< 成就类型 */
            public byte updata_event = 0;    /**< 更新事件 */
            /// <summary>
            /// Only filled for the progress event and the achievement-stage event; otherwise it
            /// keeps its previous value.
            /// </summary>
            public uint progress_count = 0;    /**< 成就达成次数（当前成就） */
            /// <summary>
            /// Only filled for the praise-stage event.
            /// </summary>
            public uint praise_stage = 0;      /**< 当前冲级奖励的阶段 */
            public uint achievement_stage = 0; /**< 当前成就的阶段 by_me */

            public RepAchievementChange()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE;
            }

            /// <summary>
            /// Reads the type and event bytes, then the fields that the event selects.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out type);
                bin.Get_(out updata_event);

                // An event value matching no case reads nothing beyond the two leading bytes.
                switch (updata_event)
                {
                    case (byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_PROGRESS_COUNT:      // 更新成就
                        bin.Get_(out progress_count);
                        break;
                    case (byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_PRAISE_AWARD_STAGE:  // 冲级成就
                        bin.Get_(out praise_stage);
                        break;
                    // This event carries two uints, the stage first and the progress count second.
                    case (byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_ACHIEVEMENT_AWARD_STAGE://等级成就 by_me
                        bin.Get_(out achievement_stage);
                        bin.Get_(out progress_count);
                        break;
                }
            }
        }
        #endregion

        #region 时代开启(合卡)相关
        /// <summary>
        /// 驾驶证升级(及等级)
        /// </summary>
        public class RepDriveResult:PackBaseSTC
        {
            /// <summary>
            /// All three enums and the level keep these defaults until FromBin replaces them.
            /// </summary>
            public DriveLevelOptType opt_type = DriveLevelOptType.EOPT_WAIT;
            public DriveType drive_type = DriveType.EDRIVE_INVALID;
            public DriveResultType result = DriveResultType.EDRIVE_OK;
            public ushort level = 0;

            public RepDriveResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_DRIVE_RESULT;
            }

            /// <summary>
            /// Three bytes cast in turn to DriveLevelOptType, DriveType and DriveResultType, then
            /// the ushort level.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_(out ua);
                opt_type = (DriveLevelOptType)ua;
                bin.Get_(out ua);
                drive_type = (DriveType)ua;
                bin.Get_(out ua);
                result = (DriveResultType)ua;
                bin.Get_(out level);
            }
        }
        #endregion

        #region 入队相关

        /// <summary>
        /// 组队操作失败
        /// </summary>
        public class RepCarTeampOperationError : PackBaseSTC
        {
            /// <summary>
            /// Selects which optional field follows the result byte.
            /// </summary>
            public CarTeamEventType event_type;
            public CarTeamResultType result;
            /// <summary>
            /// Read only for the join event.
            /// </summary>
            public uint team_idx = 0;

            /// <summary>
            /// Read only for the apply-list event as a ulong.
            /// </summary>
            public ulong list_id = 0;

            public RepCarTeampOperationError()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_ERROR;
            }

            /// <summary>
            /// Reads the event and result bytes, then one extra field chosen by the event.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                event_type = ( CarTeamEventType )ua;
                bin.Get_ ( out ua );
                result = ( CarTeamResultType )ua;

                // Events other than join and apply-list carry nothing after the result byte.
                switch(event_type)
                {
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_JOIN:
                        bin.Get_(out team_idx);
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_APPLY_LIST_TYPE:
                        bin.Get_ ( out list_id );
                        break;
                }
            }
        }
        #endregion

        #region 组队相关


        /// <summary>
        /// One message type covering many team events. The event byte picks which of the
        /// pre-created sub-records below is decoded.
        /// </summary>
        public class RepCarTeamOperationResult : PackBaseSTC
        {
            public CarTeamEventType event_type;
            /// <summary>
            /// Every sub-record is allocated at construction. Only the one matching event_type is
            /// refreshed, and the rest keep whatever they held before.
            /// </summary>
            public CreateCarTeam createTeam = new CreateCarTeam();     // GROUP_EVENT_TYPE_CREATE_TYPE

            public CarTeamRankData rankData = new CarTeamRankData();             //释义

            public NoticeMemberJoin memberJoin = new NoticeMemberJoin();         //GROUP_EVENT_TYPE_ADD_MEMBER

            public NoticeMemberQuit memberQuit = new NoticeMemberQuit();         //GROUP_EVENT_TYPE_DELETE_MEMBER和该枚举一个意思 冗余

            public MemberIntegerChange member_integer_change = new MemberIntegerChange();     // GROUP_EVENT_TYPE_INTEGER_TYPE

            public TeamData teamData = new TeamData();             // GROUP_EVENT_TYPE_DATA_TYPE

            public RankAwarnd rankAwarnd = new RankAwarnd();       // GROUP_EVENT_TYPE_RANK_AWARD_TYPE            

            public RankUpdate rankUpdate = new RankUpdate();       // GROUP_EVENT_TYPE_RANk_UPDATE_TYPE

            public MemberPower memberPower = new MemberPower();   // GROUP_EVENT_TYPE_PURVIEW_TYPE

            public MemberDonate memberDonate = new MemberDonate();// GROUP_EVENT_TYPE_AIMS_FUNDS 捐款

            public JoinStyle joinStyle = new JoinStyle();// GROUP_EVENT_TYPE_SET_JOIN_TYPE
            public TeamBaseData teamBaseData = new TeamBaseData();

            public RepCarTeamOperationResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_GROUP_OPERATION_RESULT;
            }

            /// <summary>
            /// Reads the event byte, then hands the rest of the payload to the sub-record the
            /// switch picks.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                event_type = ( CarTeamEventType )ua;

                // Event values with no case read nothing beyond the event byte.
                switch ( event_type )
                {
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_CREATE:                                                               //创建战队，应该不会有这里吧
                        createTeam.FromBin ( bin );
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_NOTICE_MEMBER_JOIN:                  //战队成员变化，增加
                        memberJoin.FromBin ( bin );
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_NOTICE_MEMBER_QUIT:                   //战队成员变化，离开
                        memberQuit.FromBin ( bin );
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_INTEGER_CHANGE:                      // 积分变化
                        member_integer_change.FromBin ( bin );
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_DATA:                                       // 战队变化
                        teamData.FromBin ( bin );
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_RANK_AWARD_TEAM:                            // 战队排行奖励结束
                        rankAwarnd.FromBin ( bin );
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_DP_RANK:                            // 战队排行 更新排行
                        rankData.FromBin ( bin );
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_PURVIEW_TYPE:                          //改变权限
                        memberPower.FromBin ( bin );
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_AIMS_FUNDS:                            //捐款
                        memberDonate.FromBin ( bin );
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_SET_JOIN_TYPE:                         //入场类型
                        joinStyle.FromBin ( bin );
                        break;
                    // Shares memberQuit with the member-quit notice, so both events decode into
                    // the same object with the same layout.
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_DELETE_MEMBER:
                        memberQuit.FromBin ( bin );
                        break;
                    // These three cases fill TeamBaseData field by field, because that class has
                    // no FromBin of its own.
                    case CarTeamEventType.GROUP_EVENT_TYPE_ADD_APPLY_LIST_TYPE:           //添加战队申请           
                        // Apply-list addition: a uint fleet id followed by a team name taken with
                        // width 19.
                        bin.Get_ ( out teamBaseData.fleet_idx );
                        teamBaseData.team_name = bin.GetStringData ( 19 );
                        break;
                    // Level-up carries the funds (uint), then the level (byte).
                    case CarTeamEventType.GROUP_EVENT_TYPE_UP_LEVEL_TYPE:                           //战队升级
                        bin.Get_ ( out teamBaseData.funds );
                        bin.Get_ ( out teamBaseData.lv );
                        break;
                    // Renewal carries the maintenance time first and the funds second, the reverse
                    // of what the level-up case reads.
                    case CarTeamEventType.GROUP_EVENT_TYPE_MAINTAINING_TYPE:                        //战队续费
                        bin.Get_ ( out teamBaseData.maintain_time );                        //战队维护时间
                        bin.Get_ ( out teamBaseData.funds );                                //战队经费
                        break;
                }
            }

            
        }

        /**
        @brief  创建战队
        */
        public class CreateCarTeam
        {
            public uint team_idx = 0;

            public string team_name;
            public uint master_char_idx = 0;

            public CarTeamsType team_type = CarTeamsType.CAR_TEAMS_TYPE_NONE;

            /// <summary>
            /// Holds the raw byte from the wire; callers use morale_index, which FromBin derives
            /// from it.
            /// </summary>
            byte ser_morale_index = 0;
            public int morale_index = 0;

            public uint integer = 0;

            public uint show_integer = 0;

            public uint rank = 0;

            public uint rank_time_refresh = 0;

            public uint maintaining_time = 0;

            public CreateCarTeam ()
            {
            }

            /// <summary>
            /// Wire order: team_idx, team name (width 19), master_char_idx, morale byte,
            /// maintaining_time. The other fields are not read.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out team_idx );

                team_name = bin.GetStringData ( 19 );
                bin.Get_ ( out master_char_idx );

                bin.Get_ ( out ser_morale_index );


                bin.Get_ ( out maintaining_time );
                // The byte is widened to int before the subtraction, so 0 gives -1 and Max clamps
                // it to 0, while 3 gives 2.
                morale_index = UnityEngine.Mathf.Max(0,ser_morale_index - 1);
            }
        }

        /**
        @brief GROUP_EVENT_TYPE_DP_RANK		战队排名奖励
        */
        public class CarTeamRankData
        {
            public uint show_integer;

            public uint rank;

            public uint rank_time_refresh;

            public CarTeamRankData ()
            {
            }

            /// <summary>
            /// Three uints in the order show_integer, rank, rank_time_refresh.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out show_integer );

                bin.Get_ ( out rank );

                bin.Get_ ( out rank_time_refresh );
            }
        }

        /**
        @brief	GROUP_EVENT_TYPE_ADD_TYPE (废)
        */
        public  class NoticeMemberJoin
        {
            /// <summary>
            /// Filled from a byte; it is the first field of the join notice.
            /// </summary>
            public byte member_count;
            public uint join_char_idx;
            public string name;
            public byte avatar_idx;
            public byte join_position;

            public uint pvp_score;
            public uint op_time;

            public NoticeMemberJoin () { }

            /// <summary>
            /// Wire order: member_count, join_char_idx, name (width 25), avatar_idx, join_position,
            /// pvp_score, op_time.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out member_count );
                bin.Get_ ( out join_char_idx );
                name = bin.GetStringData ( 25 );
                // All whitespace is stripped from the name, inner spaces included.
                name = System.Text.RegularExpressions.Regex.Replace ( name , @"\s" , string.Empty );
                bin.Get_ ( out avatar_idx );
                bin.Get_ ( out join_position );
                bin.Get_ ( out pvp_score );
                bin.Get_ ( out op_time );
            }
        };

        /**
        @brief	GROUP_EVENT_TYPE_DELETE_TYPE (废)
        */
        public  class NoticeMemberQuit
        {
            public uint master_char_idx;
            public uint integer;
            public byte member_count;
            public byte quit_position;

            public NoticeMemberQuit () { }
            /// <summary>
            /// Wire order: master id and integer (uints), then member_count and quit_position
            /// (bytes).
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out master_char_idx );
                bin.Get_ ( out integer );
                bin.Get_ ( out member_count );
                bin.Get_ ( out quit_position );
            }
        };

        /**
        @brief GROUP_EVENT_TYPE_INTEGER_TYPE
        */
        public class MemberIntegerChange
        {
            public uint team_integer = 0;

            public byte member_position = 0;

            public byte integer_index = 0;

            public uint member_integer = 0;

            public uint instance_num = 0;

            public byte isClear = 0;

            public MemberIntegerChange ()
            {
            }

            /// <summary>
            /// Wire order: team_integer (uint), member_position and integer_index (bytes),
            /// member_integer and instance_num (uints), isClear (byte).
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out team_integer );
                bin.Get_ ( out member_position );
                bin.Get_ ( out integer_index );
                bin.Get_ ( out member_integer );
                bin.Get_ ( out instance_num );
                bin.Get_ ( out isClear );
            }
        };

        /**
        @brief GROUP_EVENT_TYPE_DATA_TYPE
        */
        public class TeamData
        {
            public uint team_idx;
            public string team_name;
            public GroupJoinType join_type;

            /// <summary>
            /// Raw morale byte; morale_index holds the value clamped and shifted down by one.
            /// </summary>
            byte ser_morale_index = 0;
            public int morale_index = 0;

            public uint master_char_idx;
            public uint fleet_funds;
            public byte fleet_level;
            public uint maintaining_time;
            public string fleet_placard;

            public uint show_integer;
            public uint rank;

            public uint integer;
            public uint instance_num;

            public byte member_count;

            public uint rank_time_refresh;

            /// <summary>
            /// 构造
            /// </summary>
            public TeamData ()
            {
            }


            /// <summary>
            /// Full team record. The field order here, including the morale byte right after
            /// join_type, is the wire order.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out team_idx );
                team_name = bin.GetStringData ( 19 );
                byte ua;
                bin.Get_ ( out ua );
                join_type = ( GroupJoinType )ua;

                bin.Get_ ( out ser_morale_index );
                // Same derivation as CreateCarTeam: a raw 0 or 1 maps to 0, and a raw 5 maps to 4.
                morale_index = UnityEngine.Mathf.Max(0,ser_morale_index - 1);

                bin.Get_ ( out master_char_idx );
                bin.Get_ ( out fleet_funds );
                bin.Get_ ( out fleet_level );
                bin.Get_ ( out maintaining_time );

                // The placard is taken with width 193, the same width RepSetGroupPlacard uses.
                fleet_placard = bin.GetStringData ( 193 );

                bin.Get_ ( out show_integer );
                bin.Get_ ( out rank );
                bin.Get_ ( out integer );
                bin.Get_ ( out instance_num );
                bin.Get_ ( out member_count );

                bin.Get_ ( out rank_time_refresh );
            }
        }

        /// <summary>
        /// GROUP_EVENT_TYPE_RANK_AWARD_TYPE
        /// </summary>
        public class RankAwarnd
        {
            public uint show_integer;

            public uint rank;

            public RankAwarnd ()
            {
            }

            /// <summary>
            /// Two uints, show_integer then rank.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out show_integer );

                bin.Get_ ( out rank );
            }
        }

        /**
        @brief GROUP_EVENT_TYPE_RANK_UPDATE_TYPE	战队有关的
        */
        public class RankUpdate
        {
            public uint show_integer;

            public uint rank;

            public uint rank_time_refresh;

            public RankUpdate ()
            {
            }

            /// <summary>
            /// Three uints in the same order as CarTeamRankData.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out show_integer );

                bin.Get_ ( out rank );

                bin.Get_ ( out rank_time_refresh );
            }
        }

        /**
        @brief GROUP_EVENT_TYPE_PURVIEW_TYPE
        */
        public class MemberPower
        {
            /// <summary>
            /// Member position byte read ahead of the purview byte.
            /// </summary>
            public byte position = 0;
            public PurviewType purview_type = PurviewType.PURVIEW_TYPE_WATCH;

            public MemberPower ()
            {
            }

            /// <summary>
            /// Two bytes: position, then the purview type cast from the second byte.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out position );
                byte ua;
                bin.Get_ ( out ua );
                purview_type = ( PurviewType )ua;
            }
        }

        /**
        @brief GROUP_EVENT_TYPE_AIMS_FUNDS
        */
        public class MemberDonate
        {
            public uint group_funds;

            public byte position;

            public uint alms_funds_count;

            public MemberDonate ()
            {

            }

            /// <summary>
            /// Wire order: group_funds (uint), position (byte), alms_funds_count (uint).
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out group_funds );
                bin.Get_ ( out position );
                bin.Get_ ( out alms_funds_count );
            }

        }

        /**
        @brief GROUP_EVENT_TYPE_SET_JOIN_TYPE
        */
        public class JoinStyle
        {
            public GroupJoinType join_type = GroupJoinType.GROUP_JOIN_TYPE_VERIFY_INSTANT;

            byte ser_morale_index = 0;
            public int morale_index = 0;

            public JoinStyle ()
            {
            }

            /// <summary>
            /// Join type byte, then the raw morale byte, which is shifted down by one and clamped
            /// at 0.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                byte ua;
                bin.Get_ ( out ua );
                join_type = ( GroupJoinType )ua;

                bin.Get_ ( out ser_morale_index );
                morale_index = UnityEngine.Mathf.Max(0,ser_morale_index - 1);
            }
        }

        /**
        @brief GROUP_EVENT_TYPE_ADD_APPLY_LIST_TYPE
        */
        public class TeamBaseData
        {
            /// <summary>
            /// Has no FromBin. RepCarTeamOperationResult writes its fields directly, and each event
            /// fills only the fields it carries.
            /// </summary>
            public uint fleet_idx;

            public string team_name;

            public uint funds;              //经费

            public byte lv;                 //战队等级

            public uint maintain_time;      //战队续费

            public TeamBaseData ()
            { }
        };


        /**
        @brief	发送战队成员列表
        */
        public class TeamMemberList : PackBaseSTC
        {

            /// <summary>
            /// Raw byte read before the count.
            /// </summary>
            public byte is_over = 0;
            public ushort num = 0;

            /// <summary>
            /// At most 20 members. A count above 20 throws IndexOutOfRangeException.
            /// </summary>
            public CarTeamMemberData [ ] elems = new CarTeamMemberData[ 20 ];

            public TeamMemberList ()
            {
                SetHeader ( GameEvent.WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST );
            }

            /// <summary>
            /// Returns null for indexes at or past num.
            /// </summary>
            public CarTeamMemberData Get ( ushort index )
            {
                if ( index >= num )
                {
                    return null;
                }

                return elems [ index ];
            }

            public  void FromBin ( ByteArray bin )
            {
                // Reads is_over, then num, then num member records.
                base.FromBin ( bin );

                bin.Get_ ( out is_over );

                bin.Get_ ( out num );

                for ( int i = 0 ; i < num ; ++i )
                {
                    elems [ i ] = new CarTeamMemberData ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	发送战队列表
        */
        public class RepCarTeamList : PackBaseSTC
        {

            public byte is_over = 0;

            public ushort num = 0;              //获得的战队数量
            /// <summary>
            /// At most 20 teams per message. More throws IndexOutOfRangeException during decoding.
            /// </summary>
            public RepCarTeamListElem [ ] elems = new RepCarTeamListElem[ 20 ];

            public RepCarTeamList ()
            {

                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_GROUP_LIST;
            }

            /// <summary>
            /// Returns null for indexes at or past num.
            /// </summary>
            public RepCarTeamListElem Get ( ushort index )
            {
                if ( index >= num )
                {
                    return null;
                }

                return elems [ index ];
            }

            /// <summary>
            /// Reads is_over, the team count, then one RepCarTeamListElem per team.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_over );

                bin.Get_ ( out num );

                for ( uint i = 0 ; i < num ; ++i )
                {
                    elems [ i ] = new RepCarTeamListElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	战队列表子项
        */
        public class RepCarTeamListElem
        {
            public uint team_idx;
            public string team_name;
            public byte team_lv;
            public uint master_char_idx;
            public string master_name;

            /// <summary>
            /// Raw morale byte; FromBin derives morale_index from it.
            /// </summary>
            byte ser_morale_index = 0;                      // 战队士气（没加1） 中间变量
            public int morale_index = 0;

            public byte member_count = 0;
            public GroupJoinType join_type;

            public RepCarTeamListElem ()
            {
            }

            /// <summary>
            /// Wire order: team id, team name (19), master id, master name (25), morale byte, join
            /// type byte, level, member count.
            /// </summary>
            public  void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out team_idx );
                team_name = bin.GetStringData ( 19 );
                bin.Get_ ( out master_char_idx );
                master_name = bin.GetStringData ( 25 );
                master_name = System.Text.RegularExpressions.Regex.Replace ( master_name , @"\s" , string.Empty );
        
                bin.Get_ ( out ser_morale_index );
                // Same clamp as the other morale fields, written with System.Math.Max instead of
                // Mathf.Max.
                morale_index = System.Math.Max ( 0 , ser_morale_index - 1 );
                byte ua;
                bin.Get_ ( out ua );
                join_type = ( GroupJoinType )ua;
                bin.Get_ ( out team_lv );
                bin.Get_ ( out member_count );
            }
        };

        /**
        @brief	发送战队排行榜
        */
        public class RepCarTeamRankList : PackBaseSTC
        {
            /// <summary>
            /// Stored as a bool: any non-zero byte counts as true.
            /// </summary>
            public bool is_over = false;
            public byte rank_version = 0;
            public uint rank_time_refresh = 0;

            public ushort num = 0;
            /// <summary>
            /// Up to 20 rank entries. A larger count throws IndexOutOfRangeException.
            /// </summary>
            public RepCarTeamRankListElem [ ] elems = new RepCarTeamRankListElem[ 20 ];

            public RepCarTeamRankList ()
            {
                SetHeader ( GameEvent.WebEvent.kMSGIDX_REP_GROUP_RANK_LIST );
            }

            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                // The flag arrives as a byte, and only 0 maps to false.
                byte ub = 0;
                bin.Get_ ( out ub );
                is_over = ub != 0;
                bin.Get_ ( out rank_version );
                bin.Get_ ( out rank_time_refresh );
                bin.Get_ ( out num );

                for ( uint i = 0 ; i < num ; ++i )
                {
                    elems [ i ] = new RepCarTeamRankListElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	战队排行榜子项
        */
        public class RepCarTeamRankListElem
        {
            public uint team_idx = 0;
            public string team_name;
            public uint master_char_idx = 0;
            public string master_name;
            public uint rank = 0;
            public uint show_integer = 0;
            /// <summary>
            /// Starts at 1 but is overwritten with a uint in FromBin.
            /// </summary>
            public uint member_count = 1;
            public byte lv;

            public RepCarTeamRankListElem ()
            {
            }

            /// <summary>
            /// Here the master's name comes before the team name, the reverse of
            /// RepCarTeamListElem, so the two layouts cannot share a reader.
            /// </summary>
            public  void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out team_idx );
                bin.Get_ ( out master_char_idx );
                master_name = bin.GetStringData ( 25 );
                master_name = System.Text.RegularExpressions.Regex.Replace ( master_name , @"\s" , string.Empty );
                team_name = bin.GetStringData ( 19 );
                bin.Get_ ( out rank );
                bin.Get_ ( out show_integer );
                bin.Get_ ( out lv );
                bin.Get_ ( out member_count );
            }
        };

        /**
        @brief	发送战队公告
        */
        public class RepSetGroupPlacard : PackBaseSTC
        {
            public string placard;

            public RepSetGroupPlacard ()
            {
                SetHeader ( GameEvent.WebEvent.kMSGIDX_REP_GROUP_SET_PLACARD );
            }

            /// <summary>
            /// The whole payload after the header is the placard, taken with width 193.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                placard = bin.GetStringData ( 193 );
            }
        }

        /**
        @brief	发送战队申请列表
        */
        public class RepGroupApplyListBase : PackBaseSTC
        {
            public byte list_count;
            public byte is_over;
            public byte max_count;

            public RepGroupApplyListBase ()
            {
                SetHeader ( GameEvent.WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST );
            }

            /// <summary>
            /// Three bytes in the order list_count, is_over, max_count; the subclass reads its
            /// ushort count after them.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out list_count );
                bin.Get_ ( out is_over );
                bin.Get_ ( out max_count );
            }
        };

        /**
        @brief	战队申请数据块
        */
        public class RepGroupApplyListElem
        {
            /// <summary>
            /// Packs two values into one ulong; FromBin splits it into char_idx and apply_time.
            /// </summary>
            public ulong time_char_idx;
            public ulong apply_time;
            public uint char_idx;
            public string name;
            public byte avatar_idx;
            public uint pvp_score;

            public RepGroupApplyListElem ()
            {
            }

            /// <summary>
            /// Reads the packed ulong, then the name (width 25), avatar byte and pvp_score.
            /// </summary>
            public  void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out time_char_idx );
                // The low 32 bits are the character id and the high 32 bits the apply time:
                // 0x0000000500000007 gives char_idx 7 and apply_time 5.
                char_idx = ( uint )time_char_idx;
                ulong ua = (time_char_idx >> 32);
                apply_time = ( uint )ua;
                // Unlike the other name fields in this file, whitespace is not stripped here.
                name = bin.GetStringData ( 25 );
                bin.Get_ ( out avatar_idx );
                bin.Get_ ( out pvp_score );
            }
        }

        /**
        @brief	以可编长方式发送战队申请列表
        */
        public class RepGroupApplyDataList : RepGroupApplyListBase
        {
            public ushort num = 0;

            /// <summary>
            /// At most 20 applications per message. More throws IndexOutOfRangeException.
            /// </summary>
            public RepGroupApplyListElem [ ] elems = new RepGroupApplyListElem[ 20 ];

            public RepGroupApplyDataList ()
            {
            }

            /// <summary>
            /// The count read here comes after the three bytes of the base and is separate from
            /// list_count.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out num );

                for ( uint i = 0 ; i < num ; ++i )
                {
                    elems [ i ] = new RepGroupApplyListElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        #endregion

        #region 好友相关

        #region FriendList协议数据块

        /**
        @brief	列表列表
        */
        public class RepFriendListDetailList : PackBaseSTC
        {
            public byte is_finished = 0;

            public ushort num = 0;       /**< 返回列表的数量 */

            /// <summary>
            /// At most 32 friends per message. A larger num throws IndexOutOfRangeException.
            /// </summary>
            public FriendlistForClient [ ] elems = new FriendlistForClient[ 32 ];

            public RepFriendListDetailList()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_FRIEND_DETAIL_INFO;
            }

            /// <summary>
            /// Returns null for indexes at or past num.
            /// </summary>
            public FriendlistForClient Get(ushort index)
            {
                if (index >= num)
                {
                    return null;
                }

                return elems[index];
            }

            /// <summary>
            /// Reads is_finished, num, then num friend records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out is_finished);
                bin.Get_(out num);

                for (uint i = 0; i < num; ++i)
                {
                    elems[i] = new FriendlistForClient();
                    elems[i].FromBin(bin);
                }
            }
        };

        /**
         @brief	好友基础数据块
         */
        public class FriendlistForClient
        {
            /// <summary>
            /// Not read by FromBin; it stays 0 after decoding.
            /// </summary>
            public uint ranking = 0;          /**< 好友排行 */

            public uint char_idx = 0;         /**< 角色ID */

            public uint worth = 0;            /**< 声望 */

            public uint cup = 0;              /**< 奖杯 */

            public byte be_present_energy_count = 0;  /**< 被赠送的体力次数  只有0和1两种状态 */

            public uint be_present_energy_resettime = 0;  /**< 被赠送体力的次数清零时间 */

            public bool be_present = false;             /**< 是否被赠送体力 */

            public string name;                   /**< 角色名 */

            public byte pic_id = 0;            /**< 图标ID */

            public uint pvp_score = 0;        /**< 竞速积分 */

            public byte vipLv = 0;             /**< VIP等级 */

            public byte carrer_open_idx = 0;   // 玩家开启的区域

            public uint classical_total = 0;  // 车神模式的战绩

            public FriendlistForClient()
            {}

            /**
             @brief 将二进制数据解包转换为对象
             @detail 转换格式
             	角色ID(char_idx)|角色声望(worth)|角色奖杯数(cup)|被赠送的体力次数（be_present_energy_count）|
				被赠送剩余时间（be_present_energy_resettime）|是否被赠送过体力（be_present）|竞速积分(pvp_score)|VIP等级(vipLv)|
				开启的区域(carrer_open_idx)|车神模式战绩(classical_total)|图标id(pic_id)|角色名(name)
             */
            public  void FromBin(ByteArray bin)
            {
                // The read order follows the existing layout comment above, ending with pic_id and
                // then the name.
                bin.Get_ ( out char_idx );

                bin.Get_ ( out worth );

                bin.Get_ ( out cup );

                bin.Get_ ( out be_present_energy_count );

                bin.Get_ ( out be_present_energy_resettime );

                byte ua;
                bin.Get_ ( out ua );
                // Only a byte equal to 1 sets be_present; 0, 2 and every other value give false.
                be_present = ua == 1 ? true : false;

                bin.Get_ ( out pvp_score );

                bin.Get_ ( out vipLv );

                bin.Get_ ( out carrer_open_idx );

                bin.Get_(out classical_total);

                bin.Get_ ( out pic_id );

                name = bin.GetStringData ( 25 );
                // All whitespace is stripped from the name, inner spaces included.
                name = System.Text.RegularExpressions.Regex.Replace ( name , @"\s" , string.Empty );

                // A zero id is only logged as an error. The record is still kept and returned to
                // the caller.
                if ( char_idx == 0 )
                {
                    UnityEngine.Debug.LogError ( "[Tobin]Server to Client -> 非法的好友ID = " + char_idx );
                }
            }
        };
        #endregion

        #region Friend返回协议

        /**
        @brief   好友操作结果
        */
        public class RepFriendOPResult : PackBaseSTC
        {
            public byte opt_type = 0;                 /**< EFriendOptType 对应被操作的好友UID */

            /// <summary>
            /// Allocated at construction and decoded in place, with the same layout as a
            /// friend-list entry.
            /// </summary>
            public FriendlistForClient info = new FriendlistForClient();           /**< 返回信息 */

            public RepFriendOPResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_FRIEND_OP_RESULT;
            }

            /// <summary>
            /// One operation byte, then a full friend record.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out opt_type);
                info.FromBin(bin);
            }
        };
        #endregion

        #endregion

        #region 好友切磋相关

        /**
        @brief	获取好友详细信息
        */
        public class RepPlayerDetailInfo : PackBaseSTC
        {
            public byte op_type = 0;  /**< 操作类型  EFriendOptType*/

            public PlayerDetailInfo info = new PlayerDetailInfo(); /**<  每种操作的附加数据*/

            public RepPlayerDetailInfo ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO;
            }

            /// <summary>
            /// The op byte is read before the detail block.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out op_type );
                info.FromBin ( bin );
            }
        };

        /**
        @brief	玩家详细信息(具体见策划说明)
        */
        public class PlayerDetailInfo
        {
            public uint char_id = 0;          /**<  玩家唯一ID */

            public byte pic_id = 0;           /**<  图标 */

            public byte vip_level = 0;        /**<  VIP等级*/

            public ushort gold_crown = 0;          /**<  金王冠  */

            public ushort silver_crown = 0;        /**<  银王冠 */

            public ushort copper_crown = 0;        /**<  铜王冠 */

            public string name;               /**< 玩家名称 */

            public string sign_name;          /**<  签名*/

            public uint cup = 0;              /**<  奖杯数*/

            public uint morale = 0;           /**<  声望 */

            public uint cup_rank = 0;         /**<  奖杯数排名 */

            public uint pvp_times = 0;        /**<  竞速比赛总次数*/

            public uint pvp_win_time = 0;     /**<  竞速比赛胜利次数 */

            public uint pvp_score = 0;        /**<  竞速比赛积分 */

            public BinLookAchievementData achievement_data = new BinLookAchievementData();

            public BinLookRaceCarData race_car_data = new BinLookRaceCarData();

            public BinLookCarGirlData car_girl_data = new BinLookCarGirlData();

            public BinLookRaceCarColorInfo bin_look_race_car_color_data = new BinLookRaceCarColorInfo ();

            public PlayerDetailInfo() { }

            /// <summary>
            /// Reads the counters first, then the three crown counts, then the name and signature,
            /// then the four nested look-up blocks in a fixed order.
            /// </summary>
            public  void FromBin(ByteArray bin)
            {
                bin.Get_ ( out char_id );

                bin.Get_ ( out cup );

                bin.Get_ ( out morale );

                bin.Get_ ( out pvp_times );

                bin.Get_ ( out pvp_win_time );

                bin.Get_ ( out pvp_score );

                bin.Get_ ( out pic_id );

                bin.Get_ ( out vip_level );

                bin.Get_ ( out gold_crown );

                bin.Get_ ( out silver_crown );

                bin.Get_ ( out copper_crown );

                name = bin.GetStringData ( 25 );
                // Whitespace is stripped from both the name and the signature, so a signature
                // loses its spaces as well.
                name = System.Text.RegularExpressions.Regex.Replace ( name , @"\s" , string.Empty );
                sign_name = bin.GetStringData ( 91 );
                sign_name = System.Text.RegularExpressions.Regex.Replace ( sign_name , @"\s" , string.Empty );
                // The nested blocks are read in the order achievement, race car, car girl, car
                // colour, and reordering them would hand each block the wrong bytes.
                achievement_data.FromBin ( bin );
                race_car_data.FromBin ( bin );
                car_girl_data.FromBin ( bin );
                bin_look_race_car_color_data.FromBin ( bin );
            }
        };
        #endregion

        #region 赠送转移体力值

        /**
        @brief	赠送转移体力值协议
        */
        public class RepPresentResult : PackBaseSTC
        {
            public PresentResult result = PresentResult.PRESENT_RESULT_SUCESS;

            public uint char_idx = 0;

            public RepPresentResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_PRESENT_RESULT;
            }

            /// <summary>
            /// Result byte first, then the uint character id.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin ( bin );
                byte ua;
                bin.Get_ ( out ua );
                result = ( PresentResult )ua;
                bin.Get_ ( out char_idx );
            }
        };
        #endregion

        #region 全局车手称谓

        /**
        @brief	全局车手数据(基础数据块)
        */
        public class RepGlobalPlayerCarrer : PackBaseSTC
        {
            public byte is_finished = 0;		  /**< 列表是否发送完毕 */

            public ushort num = 0;                /**< 列表数量 */

            /// <summary>
            /// Only 12 slots. A num above 12 throws IndexOutOfRangeException in the decode loop.
            /// </summary>
            public GlobalCarrerElem [ ] elems = new GlobalCarrerElem[ 12 ];/**< 数据库 */

            public RepGlobalPlayerCarrer()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX;
            }

            /**

            @brief 得到第N项元素对象

            */
            public GlobalCarrerElem Get(ushort index)
            {
                // Returns null for indexes at or past num.
                if (index >= num)
                {
                    return null;
                }

                return elems[index];
            }

            /// <summary>
            /// Reads is_finished, num, then num GlobalCarrerElem records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out is_finished);
                bin.Get_(out num);

                for (uint i = 0; i < num; ++i)
                {
                    elems[i] = new GlobalCarrerElem();
                    elems[i].FromBin(bin);
                }
            }
        };

        /**

        @brief	全局车手数据 -> 子项

        : EMSG_SC_GLOBAL_PLAYER_CARRER_INDEX

        : { uint char_idx, byte carrer_idx, char name[25] }

        */
        public class GlobalCarrerElem
        {
            public uint char_idx = 0;			  /**< 角色ID */

            public byte carrer_idx = 0;		  /**< 称谓名 */

            public string name;						  /**< 角色名 */

            public GlobalCarrerElem ()
            {}

            /**
            @brief 转换
            */
            public  void FromBin ( ByteArray bin )
            {
                // Wire order: char_idx (uint), carrer_idx (byte), name (width 25), with whitespace
                // then stripped from the name.
                bin.Get_ ( out char_idx );
                bin.Get_ ( out carrer_idx );
                name = bin.GetStringData ( 25 );
                name = System.Text.RegularExpressions.Regex.Replace ( name , @"\s" , string.Empty );
            }
        };
        #endregion

        #region  TaskBox相关协议数据块

        /**
        @brief	发送任务列表
        */
        public class RepShowTaskList:PackBaseSTC
        {
            public ushort num = 0;

            /// <summary>
            /// Named list rather than elems and has no Get. Its 16 slots cap num, and a larger
            /// count throws IndexOutOfRangeException.
            /// </summary>
            public TaskInfo2c[] list = new TaskInfo2c[16];

            public RepShowTaskList()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_SHOW_TASK_LIST_INFO;
            }

            /// <summary>
            /// The ushort count follows the header directly, then num TaskInfo2c records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out num);
                for (int i = 0; i < num;++i )
                {
                    list[i] = new TaskInfo2c();
                    list[i].FromBin(bin);
                }
            }
        }

        /**
        @brief	发送每个任务的信息
        */
        public class TaskInfo2c
        {
            public uint id = 0;             /**< 任务ID */

            public TaskState state = TaskState.eTASK_INVALID;           /**< 当前状态 */

            public byte pos = 0;            /**< 任务位置 TaskDB_POS */

            /// <summary>
            /// Always two entries. FromBin reads exactly progress_count.Length uints, so resizing
            /// this array changes the wire layout.
            /// </summary>
            public uint[] progress_count = new uint[2];	/**< 完成进度 */

            public TaskInfo2c()
            {}

            /// <summary>
            /// Wire order: id (uint), state (byte), pos (byte), then two progress uints.
            /// </summary>
            public  void FromBin(ByteArray bin)
            {
                bin.Get_ ( out id );
                byte ua;
                bin.Get_ ( out ua );
                state = ( TaskState )ua;
                bin.Get_ ( out pos );

                for (int i = 0; i < progress_count.Length; ++i)
                {
                    bin.Get_(out progress_count[i]);
                }
            }
        };

        /**
        @brief	服务器发送更新任务信息
        */
        public class RepTaskChange:PackBaseSTC
        {
            /// <summary>
            /// Selects the payload that follows taskID.
            /// </summary>
            public byte updata_event;
            public uint taskID = 0;
            public TaskInfo2c info = new TaskInfo2c();

            public RepTaskChange()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_TASK_CHANGE;
            }

            /// <summary>
            /// Reads the event byte and task id, then the payload the event selects, into the
            /// pre-created info record.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out updata_event);
                bin.Get_(out taskID);

                switch ((TaskUpdataEvent)updata_event)
                {
                    // The award event carries a full TaskInfo2c, id included, which is separate
                    // from the taskID read above.
                    case TaskUpdataEvent.UPDATE_TASK_EVENT_AWARD:   // 任务完成 info里面带奖励
                        info.FromBin(bin);
                        break;
                    // The state event sends the two progress counts before the state byte, the
                    // reverse of TaskInfo2c's own layout, and leaves info.id and info.pos
                    // unchanged.
                    case TaskUpdataEvent.UPDATA_TASK_EVENT_TASK_STATE:// 更新任务状态
                        byte ua;
                        for (int i = 0; i < info.progress_count.Length; ++i)
                        {
                            bin.Get_(out info.progress_count[i]);
                        }
                        bin.Get_(out ua);
                        info.state = (TaskState)ua;
                        break;

                    // Unknown events are logged and read nothing further.
                    default:
                        UnityEngine.Debug.LogError("[tobin]-服->无效类型 = " + updata_event);
                        break;
                }
            }
        }
        #endregion
        #region  月卡相关
        /// <summary>
        /// 用户点击领取奖励返回结果
        /// </summary>
        public class RepVipCardReward : PackBaseSTC
        {
            public byte result;//0--成功，1--失败

            public RepVipCardReward()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_VIP_CARD_REWARD;
            }

            /// <summary>
            /// One byte after the header holds the whole result.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out result);
            }
        }
        #endregion

        #region 活动相关

        /**
        @brief	发送活动列表(基本数据块)
        */
        public class RepShowActiveListBase:PackBaseSTC
        {
            public byte is_over = 0;    /**< 判读列表是否发送结束的标志位，当值为1时表示列表发送结束  BetaActiverRewardInfoList*/

            public RepShowActiveListBase()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_SHOW_ACTIVE_LIST_INFO;
            }

            /// <summary>
            /// The is_over byte sits directly after the header; the list subclass reads its count
            /// after it.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out is_over );
            }
        }

        /**
        @brief	以可变长方式发送活动列表
        */
        public class RepShowActiveList:RepShowActiveListBase
        {
            public ushort amount = 0;	/**< 数量 */
            /// <summary>
            /// Null until decoded. FromBin then allocates exactly amount elements, so a count of 0
            /// gives an empty array and there is no fixed upper limit.
            /// </summary>
            public BinActiveData2C[] elems;

            public RepShowActiveList ()
            { }

            /// <summary>
            /// Reads the count, allocates a matching array and decodes each BinActiveData2C in
            /// turn.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin(bin);

                bin.Get_(out amount);
                elems = new BinActiveData2C[amount];
                for (int i = 0;i < amount ; ++i)
                {
                    elems[i] = new BinActiveData2C();
                    elems[i].FromBin(bin);
                }
            }
        };

        /**
        @brief	发送更新消息到客户端
        */
        public class RepActiveChange:PackBaseSTC
        {
            public ActiveType type = ActiveType.eINVALID;/**< 事件类型  */

            public ActiveUpdataEvent updata_event;/**< 更新事件   */

            /// <summary>
            /// Stays null unless the event is the progress-count one; any other event leaves it as
            /// it was.
            /// </summary>
            public active_progress activityProgress;

            public RepActiveChange ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CHANGE;
            }

            /// <summary>
            /// Two bytes, type and event, then an optional progress block.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                byte ua;
                bin.Get_ ( out ua );
                type = ( ActiveType )ua;
                bin.Get_ ( out ua );
                updata_event = ( ActiveUpdataEvent )ua;

                // Only the progress-count event carries data here, a single uint read through
                // active_progress.
                if ( updata_event == ActiveUpdataEvent.UPDATA_ACTIVE_EVENT_PROGRESS_COUNT )
                {
                    activityProgress = new active_progress ();
                    activityProgress.FromBin ( bin );
                }
                else if ( updata_event == ActiveUpdataEvent.UPDATA_ACTIVE_EVENT_ACHIEVEMENT_STAGE ) // 冲级和连续登陆发送心的进度和进度阶段 by_me
                {
                }
            }
        };

        /// <summary>
        /// Single-uint payload used by RepActiveChange.
        /// </summary>
        public class active_progress
        {
            public uint value;

            public active_progress()
            {

            }

            public void FromBin(ByteArray bin)
            {
                bin.Get_(out value);
            }
        }

        /// <summary>
        /// Two uints, stage first and value second.
        /// </summary>
        public class active_layer
        {
            public uint stage;
            public uint value;

            public active_layer()
            { }

            public void FromBin(ByteArray bin)
            {
                bin.Get_(out stage);
                bin.Get_(out value);
            }
        }

        #endregion
        #region  活动领取 返回活动码
        public class RepActiveCodeResult : PackBaseSTC
        {
            public byte result = 0;
            public RepActiveCodeResult()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CODE_RESULT);
            }

            /// <summary>
            /// Reads one result byte after the base header.
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out result);
            }
        }
        #endregion
        #region 进入商店相关对象
        /**
        @brief   兑换结果
        */
        public class ShopHandleResult:PackBaseSTC
        {
            public CommodityMainType shop_type = CommodityMainType.ECMT_NONE;     /**< 商铺大类型 */

            public uint sub_type = 0;             /**< 商店子类型 */

            public uint spread = 0;               /**< 此次兑换获得的信用点 */

            public byte itemCount = 0;            /**< 合成出来的物品数量 */

            public ShopError err_type = ShopError.EME_SUCCESS;                 /**< 具体错误类型 */

            public ShopHandleResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_MARKET_RESULT;
            }

            /// <summary>
            /// Five fields in the order shop type byte, sub-type byte, spread uint, item count
            /// byte, error byte.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                byte ua;

                bin.Get_ ( out ua );

                shop_type = ( CommodityMainType )ua;
                bin.Get_ ( out ua );
                // Only one byte is read for sub_type even though the field is a uint, so values
                // stay between 0 and 255.
                sub_type = ua;
                bin.Get_ ( out spread );
                bin.Get_ ( out itemCount );
                bin.Get_ ( out ua );
                err_type = (ShopError)ua;
            }
        };

        /**
        @brief	单个限购数量
        */
        public class ShopBuyNumInfo
        {
            /// <summary>
            /// Has no FromBin. RepShopItemCountList reads its two bytes directly.
            /// </summary>
            public byte index = 0;

            public byte count = 0;

            public ShopBuyNumInfo()
            { }
        }

        /**
        @brief	限购物品
        */
        public class RepShopItemCountList:PackBaseSTC
        {
            public byte isOver = 0;

            public ushort num = 0;

            /// <summary>
            /// Appended to by FromBin and never cleared, so a second decode on the same instance
            /// keeps the first message's entries.
            /// </summary>
            public List<ShopBuyNumInfo> infoList = new List<ShopBuyNumInfo>();

            public RepShopItemCountList()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_SHOP_ITEM_COUNT_LIST_INFO;
            }

            /// <summary>
            /// Reads isOver and num, then num two-byte entries.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out isOver);
                bin.Get_(out num);

                // The local is reused for both bytes of each entry: the first becomes info.index
                // and the second info.count.
                byte index;
                for (int i = 0; i < num; ++i)
                {
                    ShopBuyNumInfo info = new ShopBuyNumInfo();
                    bin.Get_(out index);
                    info.index = index;
                    bin.Get_(out index);
                    info.count = index;
                    infoList.Add(info);
                }
            }
        }
        #endregion
        #region 补充体力
        /**
        @brief	补充体力返回协议
        */
        public class PyhiscalOptResult:PackBaseSTC
        {
            public PyhiscalOptResultType result = PyhiscalOptResultType.PYH_OPT_INVALID;	/**< 操作状态 */

            public PyhiscalOptResult()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_PYHSICAL_OPT_RESULT;
            }

            /// <summary>
            /// One byte after the header, cast to the result enum.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                result = ( PyhiscalOptResultType )ua;
            }
        }
        #endregion

        #region 单人竞赛关卡发送

        /**
        @brief	发送关卡副本(基础数据块)
        : EMSG_SC_REP_RELAY_INIT_LIST
        : { byte is_over, vsector Instance[] }
        {is_over}:{idx + 1 scene_id}:......
        */
        public class GlobalSceneEle
        {
            /// <summary>
            /// Two uints, id then scene_id, with no tag or count.
            /// </summary>
            public uint id = 0;
            public uint scene_id = 0;

            public GlobalSceneEle()
            {
            }

            public void FromBin(ByteArray bin)
            {
                bin.Get_(out id);
                bin.Get_(out scene_id);
            }
        }
        public class RepGlobalInstanceBase : PackBaseSTC
        {
            public byte is_finish = 0;

            /// <summary>
            /// Decoded from a single byte in FromBin.
            /// </summary>
            public CompetitionType competition_type = CompetitionType.eNONE;

            public byte level;          /**< 开始发送的等级 */

            public RepGlobalInstanceBase()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE;
            }

            /// <summary>
            /// Wire order: is_finish, competition type byte, level; the subclass reads the count
            /// after these.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_finish );

                byte ua;
                bin.Get_ ( out ua );
                competition_type = ( CompetitionType )ua;
                bin.Get_ ( out level );
            }
        };

        /**
        @brief	可变长方式发送关卡副本(全局数据块)
        */
        public class RepGlobalInstanceList : RepGlobalInstanceBase
        {
            public ushort amount = 0;       /**< 数量 */

            /// <summary>
            /// Up to 16 scenes. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public GlobalSceneEle [ ] elems = new GlobalSceneEle[ 16 ];

            public RepGlobalInstanceList()
            {}

            /// <summary>
            /// Each entry is a fixed eight-byte-free pair read by GlobalSceneEle.FromBin, one after
            /// another.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new GlobalSceneEle ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	发送关卡副本竞赛
        */
        public class NotifyPlayerCompetitionBase : PackBaseSTC
        {
            public byte is_finish = 0;

            public NotifyPlayerCompetitionBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_PLAYER_COMPETITION_INFO;
            }

            /// <summary>
            /// Only the is_finish byte follows the header in the base part.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_finish );
            }
        };

        /**
        @brief	以可变长方式发送关卡副本竞赛
        */
        public class NotifyPlayerCompetitionList : NotifyPlayerCompetitionBase
        {
            public ushort amount = 0;       /**< 关卡副本竞赛数量 */

            /// <summary>
            /// Up to 20 competitions. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public ClientCompetitionEle [ ] elems = new ClientCompetitionEle[ 20 ];

            public NotifyPlayerCompetitionList ()
            { }

            /// <summary>
            /// The element layout is whatever ClientCompetitionEle.FromBin reads; this class
            /// supplies only the count and the order.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new ClientCompetitionEle ();
                    elems [ i ].FromBin ( bin );
                }
            }
        }

        /**
        @brief	发送角色关卡进度(基本数据块)
        */
        public class InstancePassInfoBase : PackBaseSTC
        {
            public byte is_finish = 0;      /**< 数据是否传输完毕 */
            public InstancePassInfoBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_PASS_INFO;
            }
            /// <summary>
            /// Only is_finish is read here; the list follows in the subclass.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_finish );
            }
        };

        /**
        @brief	以可变长方式发送角色关卡进度
        */
        public class RepInstancePassInfo : InstancePassInfoBase
        {
            public ushort amount = 0;   /**< 返回数量 */

            /// <summary>
            /// Named pass_info with 32 slots. An amount above 32 throws IndexOutOfRangeException.
            /// </summary>
            public CarrerClientEle [ ] pass_info = new CarrerClientEle[ 32 ];

            public RepInstancePassInfo ()
            { }

            /// <summary>
            /// Reads the count, then that many CarrerClientEle records.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out amount );
                for ( int i = 0 ; i < amount ; ++i )
                {
                    pass_info [ i ] = new CarrerClientEle ();
                    pass_info [ i ].FromBin ( bin );
                }
            }
        };
        #endregion

        #region 疯狂赛车排行榜

        /**
        @brief	疯狂赛车排行榜(基础数据块)
        */
        public class RepMadManRankBase : PackBaseSTC
        {
            /**<距离末尾总共发送的数量 由于发送是末尾到开头的，所以需要实现发送第一名玩家 */
            public byte is_finish = 0;      /**< 对列表是否发送完毕的操作 */

            public MadManRankType rank_type = MadManRankType.Easy;     /**< 疯狂赛车难度 */

            public RepMadManRankBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST;
            }

            /// <summary>
            /// Reads is_finish, then the difficulty byte cast to MadManRankType.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_finish );

                byte ua;
                bin.Get_ ( out ua );
                rank_type = ( MadManRankType )ua;
            }
        };

        /**

        @brief	以可变长方式发送疯狂赛车排行榜

        */
        public class RepMadManRankList : RepMadManRankBase
        {
            public ushort amount = 0;       /**< 疯狂赛车排行榜数量 */

            /// <summary>
            /// Sized to the received count on each decode, so it has no fixed upper limit.
            /// </summary>
            public MadManRankEle [ ] elems;

            public RepMadManRankList()
            { }

            /// <summary>
            /// The array is allocated with exactly amount entries before the loop fills them.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out amount);
                elems = new MadManRankEle[amount];
                for ( int i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new MadManRankEle ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        #endregion

        #region 返回增加减少排行榜对象
        public class RepRankOperatorResult : PackBaseSTC
        {
            /// <summary>
            /// Each result has a long name and a short alias with the same byte value, so both
            /// names compare equal.
            /// </summary>
            public enum ERankOptResult : byte
            {
                ERep_Rank_Opt_Result_Fail = 0,//失败
                ERep_Rank_Opt_Result_Succ = 1, //成功
                ERep_Rank_Opt_Result_Not_RankObj = 2, //排行榜对象不存在
                ERep_Rank_Opt_Result_Server_Busy = 3, // 服务器忙不要重试
                ERep_Rank_Opt_Result_Not_Refresh = 4, // 未到刷新时间
                ERep_Rank_Opt_Result_Refreshing = 5,  // 刷新中
                OptErr = ERep_Rank_Opt_Result_Fail,
                OptSuccess = ERep_Rank_Opt_Result_Succ,
                NotExist = ERep_Rank_Opt_Result_Not_RankObj,
                ServerBusy = ERep_Rank_Opt_Result_Server_Busy,
                AlreadyLatest = ERep_Rank_Opt_Result_Not_Refresh,
                Updating = ERep_Rank_Opt_Result_Refreshing,
            }

            public ERankOptResult result = ERankOptResult.ERep_Rank_Opt_Result_Fail;
            public RepRankOperatorResult()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_RANK_OBJ_RESULT;
            }

            /// <summary>
            /// One byte cast to ERankOptResult; a value outside 0 to 5 is kept as its number.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                result = ( ERankOptResult )ua;
            }
        }
        #endregion

        #region 六车手列表

        /**
        @brief	请求好友数据(基础数据块)
        */
        public class RepFriendCompDataBase : PackBaseSTC
        {
            public byte is_finish = 0;                       /**< 是否发送完毕 */

            /// <summary>
            /// Read as a byte straight after is_finish.
            /// </summary>
            public byte idx = 0;                             /**< 发送的类型为eRELAY_COMPETITION和eCYCLIC_CRACK_COMPETITION时为关卡ID，为eHIGH_CHAMPIONS_COMPETITION时为等级 */

            /// <summary>
            /// Not read from the wire by this message; it always keeps its initializer value.
            /// </summary>
            public CompetitionType data_type = CompetitionType.eRELAY_COMPETITION;    /**< 是发送排行需要(0:通用关卡数据, 1:普通关 5:英里汽车大赛 6:赛车王挑战赛 7:高手挑战赛)*/

            public RepFriendCompDataBase()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_FRIEND_COMP_DATA;
            }

            /// <summary>
            /// Only is_finish and idx follow the header; the count and elements are read by the
            /// subclass.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out is_finish);
                bin.Get_(out idx);
            }
        };

        /**
        @brief	可变长方式请求好友数据
        */
        public class RepFriendCompDataList : RepFriendCompDataBase
        {
            public ushort amount = 0;                        /**< 数量 */

            /// <summary>
            /// At most 10 entries. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public CompDataEle[] elems = new CompDataEle[10];

            public RepFriendCompDataList()
            { }

            /// <summary>
            /// Reads the ushort count after idx, then that many CompDataEle records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out amount);

                for (int i = 0; i < amount; ++i)
                {
                    elems[i] = new CompDataEle();
                    elems[i].FromBin(bin);
                }
            }
        };
        #endregion
        #region 改进的活动功能协议块

        /**
        @brief   活动状态改变，客户端通知的数据消息块(具体的活动列表) 发送原因：登录时需要获得活动信息，活动状态发生变化通知客户端)
        */
        public class RepActivityOpenInitListBase : PackBaseSTC
        {
            public RepActivityOpenInitListBase ()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST;
            }

            /// <summary>
            /// Adds nothing after the header; the subclass reads the count directly.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
            }
        };

        /**
        @brief	活动Flag位一条消息块
        */
        public class ActivityOpenInitElem
        {
            public ActivityType activity_Type = ActivityType.eNULL;    /**< 活动类型 */

            public ActivityEvent status;             /**< 活动状态 */

            public uint countdown_time = 0;         /**< 活动距开启(结束)剩余时间 */

            public uint car_team_period = 0;        /**< 战队旷工活动时间处理 */

            public ActivityOpenInitElem()
            {
            }

            /// <summary>
            /// The activity type is read as a full uint and cast, unlike the single-byte enum
            /// fields elsewhere. The status byte and two uints follow it.
            /// </summary>
            public  void FromBin(ByteArray bin)
            {
                byte ua;

                uint ub;
                bin.Get_ ( out ub );
                activity_Type = ( ActivityType )ub;
                bin.Get_ ( out ua );
                status = ( ActivityEvent )ua;
                bin.Get_ ( out countdown_time );
                bin.Get_ ( out car_team_period );
            }
        };

        /**
        @brief	活动数据
        */
        public class RepActivityOpenInitList : RepActivityOpenInitListBase
        {
            public ushort amount = 0;		//返回数量 eACTIVITY_TYPE_MAXIMUM_NUM

            /// <summary>
            /// At most 16 activities. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public ActivityOpenInitElem[] elems = new ActivityOpenInitElem[16];

            public RepActivityOpenInitList ()
            { }

            /// <summary>
            /// Reads the count, then that many ActivityOpenInitElem records of fixed layout.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new ActivityOpenInitElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	(废弃, 改用ClientActivityInfo)
        */
        public class RepActivityStatusUpdate : PackBaseSTC
        {
            /**
            @brief	内部结构体
            */
            public class InnerUnion
            {
                /// <summary>
                /// Null until FromBin runs, which replaces it with a new object on every decode.
                /// </summary>
                public ActivityStatusUnion activityInfo;

                public InnerUnion()
                {
                }

                public void FromBin(ByteArray bin)
                {
                    activityInfo = new ActivityStatusUnion();
                    activityInfo.FromBin(bin);
                }
            };

            public ActivityType activity_type = 0;         /**< 活动类型 */

            public ActivityEvent status = ActivityEvent.E_INVALID;                     /**< 活动状态 */

            public InnerUnion innerUnion = new InnerUnion();

            public RepActivityStatusUpdate()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE;
            }

            /// <summary>
            /// Reads the activity type as a uint, the status byte, then the two-uint status block.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin ( bin );
                byte ua;
                uint ub;
                bin.Get_ ( out ub );
                activity_type = ( ActivityType )ub;
                bin.Get_ ( out ua );
                status = ( ActivityEvent )ua;
                innerUnion.FromBin(bin);
            }
        };

        /**
        @brief	活动信息
        */
        public class ActivityStatusUnion
        {
            public uint countdown_time = 0;  /**< 活动距开启(结束)剩余时间 */

            public uint car_team_period = 0; /**< 战队旷工活动时间处理 */

            public ActivityStatusUnion()
            {}

            /// <summary>
            /// Two uints, the countdown first and the period second.
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                bin.Get_(out countdown_time);
                bin.Get_(out car_team_period);
            }
        };
        #endregion

        #region 获取排名相关协议

        /**
        @brief	获取排名返回结果(基本数据块)
        */
        public class RepRankObjBase : PackBaseSTC
        {
            public ERankType rank_type;/**< Rank 类型 */

            public ERankTimeType rank_time_type;/**< 时间类型 */

            public CompetitionType instance_type; /**< 关卡类型 普通关， 赛车王挑战赛， 英里汽车赛， 高手挑战赛 等*/

            public byte instance_idx = 0;/**< 副本索引 */

            public uint self_score = 0; /**< 玩家自己的分数 status  获取的状态下面描述  EMSG_SC_REP_RANK_RESULT*/

            public uint self_ranking = 0;/**< 玩家自己的名次 */

            public byte is_over = 0;

            public RepRankObjBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_RANK_OBJ;
            }

            /// <summary>
            /// Three enum bytes, then instance_idx, two uints for score and ranking, and the
            /// is_over byte.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                rank_type = ( ERankType )ua;
                bin.Get_ ( out ua );
                rank_time_type = ( ERankTimeType )ua;
                bin.Get_ ( out ua );
                instance_type = ( CompetitionType )ua;
                bin.Get_ ( out instance_idx );
                bin.Get_ ( out self_score );
                bin.Get_ ( out self_ranking );
                bin.Get_ ( out is_over );
            }
        };

        public class RankOperatorResultList : RepRankObjBase
        {
            /// <summary>
            /// Count of rank entries read after is_over.
            /// </summary>
            public ushort amount = 0;	/**< 数量 */

            /// <summary>
            /// Up to 16 entries. More throws IndexOutOfRangeException during decoding.
            /// </summary>
            public RepRankObjItemElem [ ] elems = new RepRankObjItemElem[ 16 ];

            public RankOperatorResultList ()
            {}

            /// <summary>
            /// Returns null for indexes at or past amount.
            /// </summary>
            public RepRankObjItemElem Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /// <summary>
            /// Each element is three uints: character id, ranking, score.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new RepRankObjItemElem ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	rank列表
        {char_idx}:{ranking}:{score}:.....
        {char_idx},{ranking},{score}
        */
        public class RepRankObjItemElem
        {
            /**< 角色ID */

            /** 名次 */

            /** 分数 */
            public uint char_idx = 0;

            public uint ranking = 0;

            public uint score = 0;

            public RepRankObjItemElem () { }
            /// <summary>
            /// Three uints read in declaration order.
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out char_idx );
                bin.Get_ ( out ranking );
                bin.Get_ ( out score );
            }
        };
        #endregion

        #region 六车手大奖数据列表

        /**
        @brief	请求好友大奖数据(基础数据块)
        */
        public class RepFriendBigAwardDataBase : PackBaseSTC
        {
            public byte is_finish = 0;                       /**< 是否发送完毕 */

            public byte level = 0;

            /// <summary>
            /// Not read from the wire here, so it always keeps its initializer value.
            /// </summary>
            public CompetitionType competition_type = CompetitionType.eBIG_AWARD_COMPETITION;    /**< 发送的类型为eRELAY_COMPETITION或者eCYCLIC_CRACK_COMPETITION时, 区分普通关卡和巡回擂台, 发送的类型为eHIGH_CHAMPIONS_COMPETITION时，等级*/

            public RepFriendBigAwardDataBase()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA;
            }

            /// <summary>
            /// Reads is_finish, then level; the subclass reads the count next.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out is_finish);
                bin.Get_(out level);
            }
        };

        /**
        @brief	可变长方式请求好友大奖数据
        */
        public class RepFriendBigAwardDataList : RepFriendBigAwardDataBase
        {
            public ushort amount = 0;                        /**< 数量 */

            /// <summary>
            /// At most 18 entries. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public BigAwardDataEle [ ] elems = new BigAwardDataEle[ 18 ];

            public RepFriendBigAwardDataList()
            {}

            /// <summary>
            /// Reads the count, then that many BigAwardDataEle records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out amount);

                for (int i = 0; i < amount; ++i)
                {
                    elems[i] = new BigAwardDataEle();
                    elems[i].FromBin(bin);
                }
            }
        };
        #endregion

        #region 车神模式相关协议

        /**
        @brief	发送车神模式的排名列表
        */
        public class RepClassicalInstnaceResultList : PackBaseSTC
        {
            public byte is_finish = 0;						//列表是否发送完毕

            public byte idx = 0;                         // 难度 1，2，3，4

            public uint integral = 0;					//本次比赛获得的积分

            public ushort amount = 0;						//数量

            /// <summary>
            /// At most 10 entries. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public CompDataEle [ ] elems = new CompDataEle [10];

            public RepClassicalInstnaceResultList()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT;
            }

            /// <summary>
            /// Wire order: is_finish, idx, integral (uint), amount (ushort), then amount
            /// CompDataEle records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out is_finish);
                bin.Get_(out idx);
                bin.Get_(out integral);
                bin.Get_(out amount);

                for (int i = 0; i < amount; ++i)
                {
                    elems[i] = new CompDataEle();
                    elems[i].FromBin(bin);
                }
            }
        }
        #endregion
        #region 竞赛重置时间相关消息体

        /**
        @brief	竞赛重置剩余秒数
        */
        public class RepCompetitionResetTime : PackBaseSTC
        {
            public uint weekly_reset_time = 0;			/**< 周赛活动重置时间 */

            public uint classical_reset_time = 0;		/**< 车神模式重置时间 */

            public uint car_master_reset_time = 0;		/**< 汽车大师重置时间 */

            public uint gold_reset_time = 0;			/**< 黄金赛重置时间 */

            public RepCompetitionResetTime ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_COMPETITION_RESET_TIME;
            }

            /// <summary>
            /// Four uints read in the order weekly, classical, car master, gold.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out weekly_reset_time );
                bin.Get_ ( out classical_reset_time );
                bin.Get_ ( out car_master_reset_time );
                bin.Get_ ( out gold_reset_time );
            }
        };

        /**
        @brief	竞赛次数
        */
        public class RepCompetitionTimes : PackBaseSTC
        {
            public uint car_master_times = 0;	/**< 汽车王剩余比赛次数 */

            public uint gold_total_times = 0;	/**< 黄金赛总比赛次数 */

            public CharaGoldJoinInfo gold_info = new CharaGoldJoinInfo ();

            public RepCompetitionTimes ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_RESET_COMPETITION_TIMES;
            }

            /// <summary>
            /// Two uints, then the nested CharaGoldJoinInfo block.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
                bin.Get_ ( out car_master_times );
                bin.Get_ ( out gold_total_times );
                gold_info.FromBin ( bin );
            }
        };

        /**
        @brief	组队竞速代比赛次数
        */
        public class RepSingleCompetitionTimes : PackBaseSTC
        {
            public uint scene_id = 0;	/**< 场景id */

            public uint times = 0;	/**< 剩余竞赛次数 */

            public RepSingleCompetitionTimes()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_SINGLE_COMPETITION_TIMES;
            }

            /// <summary>
            /// Two uints, scene_id then times.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out scene_id);
                bin.Get_(out times);
            }
        };

        /// <summary>
        /// Uses the same message id as RepCompetitionTimes and does not override FromBin, so it
        /// reads only the base part.
        /// </summary>
        public class RepResetCompetitionTimes : PackBaseSTC
        {
            public RepResetCompetitionTimes()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_RESET_COMPETITION_TIMES;
            }
        };

        #endregion
        #region 竞赛消息体

        /**
        @brief	发送赛车全部属性信息
        */
        public class RepInstanceCarInfo : PackBaseSTC
        {
            /// <summary>
            /// Null until FromBin, which creates a new ClientPVPInfo on every decode.
            /// </summary>
            public ClientPVPInfo pvp_info = null;      /**< clinet PVP 信息 */

            public RepInstanceCarInfo()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_CAR_INFO);
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                pvp_info = new ClientPVPInfo();
                pvp_info.FromBin(bin);
            }
        };

        /**
        @brief	发送关卡副本匹配(基础数据块)
        */
        public class RepPvpGroupInfoBase : PackBaseSTC
        {
            public byte is_finish = 0;    /**< 数据是否传输完毕 */
            public RepPvpGroupInfoBase()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_PVP_GROUP_ADD);
            }

            /// <summary>
            /// Only the is_finish byte follows the header in the base part.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out is_finish);
            }
        };

        /**
        @brief	匹配信息发送给客户端
        */
        public class RepPvpGroupAdd : RepPvpGroupInfoBase
        {
            public ushort amount = 0;       /**< 返回数量 */

            /// <summary>
            /// Only 5 slots. An amount above 5 throws IndexOutOfRangeException.
            /// </summary>
            public GroupInfoEle [ ] elems = new GroupInfoEle[ 5 ];

            public RepPvpGroupAdd()
            {}

            /// <summary>
            /// Reads the count, then that many GroupInfoEle records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out amount);
                for (int i = 0; i < amount; ++i)
                {
                    elems[i] = new GroupInfoEle();
                    elems[i].FromBin(bin);
                }
            }
        };

        /**
        @brief	玩家退出组队竞速
        */
        public class RepPvpGroupQuit : PackBaseSTC
        {
            public uint char_idx = 0; /**< 退出组队竞速的角色ID */

            public GroupOPType quit_type = GroupOPType.OP_QUIT;/**< 退出组队竞速类型 */

            public RepPvpGroupQuit()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_PVP_QUIT);
            }

            /// <summary>
            /// Reads the uint character id, then the quit type byte.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out char_idx);
                byte ua;
                bin.Get_ ( out ua );
                quit_type = ( GroupOPType )ua;
            }
        };

        /**
        @brief  发送车手信息(基础数据块)
        */
        public class NotifyPvpCarInfoBase : PackBaseSTC
        {
            public byte is_finish = 0;      /**< 数据是否传输完毕 */
            public NotifyPvpCarInfoBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_NOTIFY_PVP_CAR_INFO;
            }

            /// <summary>
            /// Only is_finish is read here; the subclass reads the count and player unions.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_finish );
            }
        };

        /**
        @brief	车手信息发送到客户端
        */
        public class NotifyPvpCarInfoList : NotifyPvpCarInfoBase
        {
            public ushort amount = 0;       /**< 车手数量 */
            /// <summary>
            /// Up to 5 player unions. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public PVPPlayerUnion [ ] elems = new PVPPlayerUnion[ 5 ];

            public NotifyPvpCarInfoList ()
            { }

            /// <summary>
            /// Each union reads its own tag byte and decodes either a player or a robot record.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out amount );

                for ( int i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new PVPPlayerUnion ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };

        /**
        @brief	心跳返回
        */
        public class RepPing : PackBaseSTC
        {
            public RepPing ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_PING;
            }

            /// <summary>
            /// Reads only the shared base part; the ping reply carries nothing further.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );
            }
        };

        //竞赛距离的type

        /**

            @brief	发送关卡副本竞赛

            */
        public class RepChallengeRangeBase : PackBaseSTC
        {
            public byte is_finish = 0;      /**< 数据是否传输完毕 */

            public CompetitionType competition_type = CompetitionType.eNONE;                   /**< 奖励赛类型 */

            public uint totoal_join_count = 0;           /**< 当天所有参加比赛的人数 */


            public RepChallengeRangeBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST;
            }

            /// <summary>
            /// Wire order: is_finish, competition type byte, then the uint total join count.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_finish );
                byte ua;
                bin.Get_ ( out ua );
                competition_type = ( CompetitionType )ua;;
                bin.Get_ ( out totoal_join_count );
            }
        };

        /**
        @brief 距离Binary结构
        */
        public class RangeEle
        {
            public uint idx;       /**< 数据ID 等级*/

            public uint range = 0;    /**< 玩家竞速积分，或者普通赛排名2server更改的 */

            public RangeEle()
            {
            }

            /// <summary>
            /// Two uints, idx then range.
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                bin.Get_(out idx);
                bin.Get_(out range);
            }
        };

        /**

        @brief	以可变长方式发送关卡副本竞赛

        */
        public class RepChallengeRangeList : RepChallengeRangeBase
        {
            public ushort amount = 0;       /**< 竞赛副本竞赛数量 */

            /// <summary>
            /// Sized to amount on each decode, so there is no fixed upper limit.
            /// </summary>
            public RangeEle[] elems;

            public RepChallengeRangeList() { }

            /// <summary>
            /// Allocates exactly amount RangeEle entries and fills them in order.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out amount );
                elems = new RangeEle[amount];
                for (int i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new RangeEle ();
                    elems [ i ].FromBin ( bin );
                }
            }
        }

        /**
        @brief	改变竞赛场景
        */
        public class RepChangePvpScene:PackBaseSTC
        {
            public byte change_type = 0;

            public uint scene_id = 0;

            public uint scene_obj_id = 0;

            public RepChangePvpScene()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_CHANGE_PVP_SCENE;
            }

            /// <summary>
            /// Wire order: change_type (byte), scene_id, scene_obj_id (uints).
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin ( bin );

                bin.Get_ ( out change_type );

                bin.Get_ ( out scene_id );

                bin.Get_ ( out scene_obj_id );
            }
        }
        #endregion

        #region ONLINE_AWARDS_INFO
        /**
        @brief	客户端在线奖励
        */
        public class RepOnlineAwardsData : PackBaseSTC
        {
            public OnlineAwardsData2C info;   /**< 在线奖励Binary信息 */

            public RepOnlineAwardsData()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO;
            }

            /// <summary>
            /// Two bytes, the online type then the operation type, written into info's fields.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                info.online_type = ( OnlineType )ua;
                bin.Get_ ( out ua );
                info.op_type = ( OpOnlineAwardsType )ua;
            }
        }

        #endregion
        #region GAMENOTICEPAGE游戏公告
        /**
        @brief	更新游戏公告(指定人发送)
        */
        public class RepGameNoticeUpdate : PackBaseSTC
        {
            public uint message_idx = 0;	   /**< 消息索引 */

            public ENoticeStatus status = ENoticeStatus.EN_INVALID;           /**< 游戏公告更新状态 */

            public GameNoticeInfoDB data = new GameNoticeInfoDB();			   /**< 游戏公告更新数据 */

            public RepGameNoticeUpdate ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_UPDATE;
            }

            /// <summary>
            /// Reads the uint message index, the status byte, then the notice data block.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out message_idx );
                byte ua;
                bin.Get_ ( out ua );
                status = ( ENoticeStatus )ua;                                                                 /**< 游戏公告更新状态 */
                data.FromBin ( bin );			                                                              /**< 游戏公告更新数据 */
            }
        }

        /**
        @brief	游戏公告删除(指定人发送)
        */
        public class RepGameNoticeDel : PackBaseSTC
        {
            public uint message_idx = 0;	/**< 消息索引 */

            public RepGameNoticeDel ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_DELETE;
            }

            /// <summary>
            /// Only the uint message index follows the header.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out message_idx );
            }
        }
        #endregion
        #region 角色消息通知(及订阅消息)kMSGIDX_NOTIFY_CHARACTER_NOTICE
        /**
         *   @brief 角色游戏公告列表
         *   < 服务器订阅消息, 只通知本人， 数据较小，所以不采用触发式发送数据方式>
        */
        public class NotifyCharNoticeList : PackBaseSTC
        {
            public ECharNoticeUpdateType type = ECharNoticeUpdateType.ECNGT_FULL;
            public CharacterNotices char_notices = new CharacterNotices();

            public NotifyCharNoticeList()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST;
            }

            /// <summary>
            /// One update-type byte, then the notice block decoded in place.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                byte ua;
                bin.Get_ ( out ua );
                type = ( ECharNoticeUpdateType )ua;
                char_notices.FromBin ( bin );
            }
        };
        #endregion

        #region 当前游戏公告列表kMSGIDX_REP_GAME_NOTICE_LIST
        /**
        @brief   游戏公告列表(基础数据块)
        */
        public class NotifyNoticeListBase : PackBaseSTC
        {
            /// <summary>
            /// Sets only the message id. Decoding and the count are supplied by the subclass.
            /// </summary>
            public NotifyNoticeListBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_GAME_NOTICE_LIST;
            }
        };

        /**
        @brief   游戏公告列表项
        */
        public class NotifyNoticeListElem
        {
            public ENoticeGetType get_type = ENoticeGetType.ENGTT_NONE;           /**< 批量领取项标志,每一位表示一个星级的宝箱 最多10星级 目前暂定8星级，每天第一款2字节表示奖励领取是否使用过 根据游戏内体验进行调整*/

            public uint cooldown = 0;			                   /**< Index表示的倒数时间（只有公告类型为多人参与的活动时有效） (单位：秒) */

            public GameNoticeInfoDB data = new GameNoticeInfoDB();			                   /**< 游戏公告更新数据 */

            public NotifyNoticeListElem()
            { }

            /// <summary>
            /// Here the notice data comes first, then the get-type byte and the uint cooldown, the
            /// reverse of RepGameNoticeUpdate, where the status precedes the data.
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                data.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                get_type = ( ENoticeGetType )ua;                                                                                   /**< 游戏公告更新状态 */
                bin.Get_ ( out cooldown );		                          // 倒计时结束时间
            }
        };

        /**
        @brief	以可变长方式发送游戏公告列表
        */
        public class VarLenStruct_NotifyNoticeList : NotifyNoticeListBase
        {
            public ushort amount = 0;                         /**< 列表游戏公告数量 */
            /// <summary>
            /// Allocated with exactly amount entries on each decode.
            /// </summary>
            public NotifyNoticeListElem[] elems;
            public VarLenStruct_NotifyNoticeList()
            {}

            /// <summary>
            /// The count follows the header directly, then amount NotifyNoticeListElem records.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out amount);
                elems = new NotifyNoticeListElem[amount];
                for (uint i = 0; i < amount; ++i)
                {
                    elems[i] = new NotifyNoticeListElem();
                    elems[i].FromBin(bin);
                }
            }
        };

        /**
        @brief	(废弃 改用VarLenStruct_NotifyNoticeList)
        */
        public class NotifyNoticeList : VarLenStruct_NotifyNoticeList
        {
            /// <summary>
            /// Adds nothing; decoding comes from VarLenStruct_NotifyNoticeList.
            /// </summary>
            public NotifyNoticeList()
            {}
        };
        #endregion
        #region 领取游戏公告奖励结果kMSGIDX_REP_GET_NOTICE_RESULT
        /**
        @brief   领取游戏公告奖励结果
        */
        public class NotifyNoticeAwardResult : PackBaseSTC
        {
            public uint notice_idx = 0;  /**< 游戏公告Idx */

            public ECharNoticeAwardResultType result_type = ECharNoticeAwardResultType.ECNART_INVALID;/**< 游戏公告奖励领取结果 */

            public NotifyNoticeAwardResult ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_GET_NOTICE_RESULT;
            }

            /// <summary>
            /// Reads the uint notice index, then the result byte.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out notice_idx );
                byte ua;
                bin.Get_ ( out ua );
                result_type = ( ECharNoticeAwardResultType )ua;                                                /**< 游戏公告奖励领取结果 */
            }
        }
        #endregion
        #region 邮箱消息

        /**
        @brief	邮件列表(基础数据块)
        */
        public class RepMailListBase : PackBaseSTC
        {
            /// <summary>
            /// Sets only the message id; the list subclass does the reading.
            /// </summary>
            public RepMailListBase ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_MAIL_LIST;
            }
        };

        /**
        @brief	邮件消息列表项
        */
        public class RepMailListElem
        {
            public ulong message_idx = 0;			/**< 消息索引 */

            public byte message_type = 0;			/**< 消息类型 */

            public uint sender = 0;					/**< 发送者 */

            /// <summary>
            /// Taken from the wire with width 25; whitespace is not stripped here.
            /// </summary>
            public string sender_name = string.Empty;				/**< 发送者姓名 */

            public byte avatar_idx;				/**< 发送者头像索引 */

            public byte item_type_count = 0;		/**< 附件物品种类数量 */

            /// <summary>
            /// Always three slots, filled by GetIntergerArray_ with a count of 3, whatever
            /// item_type_count says.
            /// </summary>
            public uint [ ] create_item_type_idx = new uint[ 3 ];	/**< 附件物品类型索引 */

            public byte count_char_mod = 0;			/**< 修改数量 */

            /// <summary>
            /// Replaced by the array GetByteArray_ returns for three bytes.
            /// </summary>
            public byte [] char_mod_type = new byte[3];	/**< 修改类型 */

            public uint expire_time = 0;			/**< 失效时间 发送者不等于0时，消息才有效 */

            public uint flags = 0;					/**< 消息其他设定 */

            public SendTime send_time = new SendTime ();			/**< 发送时间设定 */

            /// <summary>
            /// Not read from the wire; it starts false for every decoded element.
            /// </summary>
            public bool has_read = false;			/**< 还没读取过内容 */

            /// <summary>
            /// Not set by FromBin. Content arrives through the property, and both count helpers
            /// return 0 while it is null.
            /// </summary>
            private ReadMailNotice mail_content = null;			/**< 读取内容 */

            public ReadMailNotice Main_content
            {
                get
                {
                    return mail_content;
                }
                set
                {
                    mail_content = value;
                }
            }

            public RepMailListElem ()
            { }

            /// <summary>
            /// Wire order: index, type, sender, name, avatar, item count, three item types,
            /// modification count, three modification bytes, send time, expiry, flags.
            /// </summary>
            public  void FromBin(ByteArray bin)
            {
                bin.Get_ ( out message_idx );
                bin.Get_ ( out message_type );
                bin.Get_ ( out sender );
                sender_name = bin.GetStringData ( 25 );
                bin.Get_ ( out avatar_idx );
                bin.Get_ ( out item_type_count );
                bin.GetIntergerArray_ ( ref create_item_type_idx , 3 );
                bin.Get_ ( out count_char_mod );
                char_mod_type = bin.GetByteArray_ ( 3 );
                send_time.FromBin ( bin );
                bin.Get_ ( out expire_time );
                bin.Get_ ( out flags );
            }
            /**
             *  @brief 获取文件内容上附件数量
             *  @param content_index 知道发送标题，原因和正文分别属于content_index 0,１,2个库.
             **/
            public  uint GetItemCount ( int index )
            {
                // Returns 0 when no content has been attached; otherwise it casts the content's
                // count to uint.
                return mail_content != null ? ( uint )mail_content.GetItemCount ( index ) : 0;
            }

            /**
             *  @brief 获取文件内容关键词数量
             *  @param content_index 知道发送标题，原因和正文分别属于content_index 0,１,2个库.
             **/
            public  uint GetAttrCount ( int index )
            {
                // Returns 0 when no content has been attached, like GetItemCount.
                return mail_content != null ? ( uint )mail_content.GetAttrCount ( index ) : 0;
            }
        };

        /**
        @brief	以可变长方式发送邮件列表到客户端
        */
        public class VarLenStruct_RepMailList : RepMailListBase
        {
            public ushort amount = 0;				/**< 列表数量 */
            /// <summary>
            /// Sized to the received count on each decode.
            /// </summary>
            public RepMailListElem[] elems;
            public VarLenStruct_RepMailList ()
            {}

            /// <summary>
            /// Logs a marker, reads the count and decodes that many mail elements.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                LogManager.Log("VarLenStruct_RepMailList");
                bin.Get_(out amount);
                elems = new RepMailListElem[amount];
                for (uint i = 0; i < amount; ++i)
                {
                    elems[i] = new RepMailListElem();
                    elems[i].FromBin(bin);
                }
            }
        };

        /**
        @brief	发送邮件列表到客户端(废，改用VarLenStruct_RepMailList)
        */
        public class RepMailList : VarLenStruct_RepMailList
        {
            /// <summary>
            /// Adds nothing; decoding comes from VarLenStruct_RepMailList.
            /// </summary>
            public RepMailList ()
            {
            }
        };

        /**
        @brief	读取邮件
        */
        public class RepReadMail : PackBaseSTC
        {
            public ulong message_idx = 0;                             /**< 邮件索引 */
            public byte message_type = 0;                             /**< 邮件类型 */
            public ReadMailNotice mail_content = new ReadMailNotice();/**< 读取邮件内容 */

            public RepReadMail()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_READ_MAIL;
            }

            /// <summary>
            /// Reads the mail index (ulong) and type (byte) before the content block.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_(out message_idx);
                bin.Get_(out message_type);

                // The type is copied into the content object before its FromBin runs, so that
                // value is already in place while the content decodes.
                mail_content.message_type = message_type;
                mail_content.FromBin(bin);
            }
        }

        /**
        @brief	服务器通知新邮件的数量变化
        */
        public class NotifyMailCount : PackBaseSTC
        {
            public ushort total_mail_count = 0;                      /**< 总共邮件数量 */
            public ushort unread_mail_count = 0;                     /**< 新邮件数量 */

            public NotifyMailCount()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_NOTIFY_MAIL_COUNT;
            }

            /// <summary>
            /// Two ushorts, the total count then the unread count.
            /// </summary>
            public  override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out total_mail_count);
                bin.Get_(out unread_mail_count);
            }
        }

        /**
        @brief	邮件命令
        */
        public class RepMailCommand : PackBaseSTC
        {
            /**< 邮件命令类型 */
            /**< 效果类型 */
            public EMailCommandType command_type = EMailCommandType.EONE_DEL;
            public EMailCommandError error_type = EMailCommandError.ENONE;
            public ulong message_idx = 0;               /**< 邮件索引 */

            public RepMailCommand()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_MAIL_COMMAND;
            }

            /// <summary>
            /// Two bytes, command then error, then the ulong mail index.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin ( bin );

                byte ua;
                bin.Get_ ( out ua );
                command_type = ( EMailCommandType )ua;
                bin.Get_ ( out ua );
                error_type = (EMailCommandError)ua;
                bin.Get_ ( out message_idx );
            }
        }

        /**
        @brief	列表中删除某邮件
        */
        public class NotifyDeleteMailBase : PackBaseSTC
        {
            public NotifyDeleteMailBase()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_NOTIFY_DELETE_MAIL;
            }
        }
        public class ReqDeleteMail : NotifyDeleteMailBase
        {
            public ushort amount = 0;
            /// <summary>
            /// Holds up to 50 mail ids. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public ulong [ ] elems = new ulong[ 50 ];

            public ReqDeleteMail ()
            {}

            /// <summary>
            /// Reads the count, then amount ulong ids directly, with no element class.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin(bin);
                bin.Get_(out amount);

                for (uint i = 0;i < amount ; ++i)
                {
                    bin.Get_ ( out elems [i] );
                }
            }
        }
        #endregion

        #region PveResultDlg 相关协议数据块

        /**
        @brief	PveResultDlg 元素结构
        */
        public class InsResultEle
        {
            public byte condition = 0;               /**< 关卡结果主要内容值 */

            public uint condition_val = 0;                 /**< 关卡结果积分实际数量或者是名词或比赛结果 */

            public InsResultEle ()
            { }

            /// <summary>
            /// One byte, then one uint.
            /// </summary>
            public  void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out condition );
                bin.Get_ ( out condition_val );
            }
        };

        public class RaceMadManResultInfo
        {
            public byte rank = 0;

            public uint add_score = 0;

            public uint add_honour = 0;

            public RaceMadManResultInfo ()
            {
            }

            /// <summary>
            /// rank (byte), then add_score and add_honour (uints).
            /// </summary>
            public void FromBin ( ByteArray bin )
            {
                bin.Get_ ( out rank );
                bin.Get_ ( out add_score );
                bin.Get_ ( out add_honour );
            }
        };
        
        /**
        @brief	PveResultDlg数据库
        */
        public class RepInstanceResult : PackBaseSTC
        {
            public byte is_finish = 0;			/**< 判读列表是否发送结束的标志位 */

            public byte compition_type = 0;			/**< 竞赛类型 */

            public byte star = 0;				/**< 竞赛结果星级 */

            public byte cup_amount = 0;			/**< 竞赛结果奖杯 */

            public uint copper = 0;				/**< 竞赛结果铜币 */

            public byte material_amount = 0;	/**< 竞赛结果物品数量 */

            public uint material_id = 0;		/**< 竞赛结果物品ID */

            public uint drawing_id = 0;			/**< 竞赛结果设计图ID */

            public uint score = 0;				/**< 竞赛结果根据竞赛类型变化，报修时为结算之后的报修积分，组队竞赛时为结算之后的竞速积分 */

            /// <summary>
            /// Created only when the competition type is the mad race; otherwise it stays null on a
            /// fresh instance.
            /// </summary>
            public RaceMadManResultInfo madManResult;/**< 疯狂赛车的竞赛结果 */

            public ushort amount = 0;			/**< PVEResultDlg的结果列表 */

            /// <summary>
            /// Up to 5 result rows. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public InsResultEle [ ] elems = new InsResultEle[ 5 ];

            public RepInstanceResult ()
            {
                header = ( ushort )GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_RESULT;
            }

            /// <summary>
            /// Reads the fixed summary fields, then a middle section that depends on the
            /// competition type, then the count and rows.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out is_finish );

                bin.Get_ ( out compition_type );

                bin.Get_ ( out star );

                bin.Get_ ( out cup_amount );

                bin.Get_ ( out copper );

                bin.Get_ ( out material_amount );

                bin.Get_ ( out material_id );

                bin.Get_ ( out drawing_id );

                // Mad-race results read a RaceMadManResultInfo here in place of score.
                if ( compition_type == ( byte )CompetitionType.UR_MAD ) // 疯狂赛车
                {
                    madManResult = new RaceMadManResultInfo();
                    madManResult.FromBin(bin);
                }
                else
                {
                    // Every other type reads the uint score and then moves the cursor 5 bytes
                    // before the count.
                    bin.Get_(out score);
                    bin.Move ( 5 );
                }

                // The count is read after either branch, so both branches must leave the cursor at
                // the start of the count.
                bin.Get_ ( out amount );

                for ( int i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new InsResultEle ();

                    elems [ i ].FromBin ( bin );
                }
            }
        }
        #endregion
        #region 大喇叭相关协议 rep_car_band_chat_list
        public class CarBandChatTxtInfo
        {
            public string chat_txt;     // 聊天信息

            public uint sender_id = 0;    // 发送者ID

            public uint send_time = 0;// 发送时间

            public string sender_name;// 发送人名字

            public CarBandChatTxtInfo()
            { }

            /// <summary>
            /// Text first (width 61), then sender id and send time, then sender name (width 25).
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                chat_txt = bin.GetStringData(61);
                bin.Get_(out sender_id);
                bin.Get_(out send_time);
                sender_name = bin.GetStringData(25);
            }
        }

        /**
        @brief	汽车大喇叭信息查询 BoarCtrl.cs
        */
        public class RepCarBandChatList : PackBaseSTC
        {
            /// <summary>
            /// Appended to by FromBin and never cleared.
            /// </summary>
            public List<CarBandChatTxtInfo> list = new List<CarBandChatTxtInfo>();

            public RepCarBandChatList()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_CAR_BAND_CHAT_LIST;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                // The count is a local, not a field; callers use list.Count instead.
                ushort num;

                bin.Get_(out num);

                for(int i = 0; i < num; ++i)
                {
                    CarBandChatTxtInfo info = new CarBandChatTxtInfo();
                    info.FromBin(bin);
                    list.Add(info);
                }
            }
        }

        #endregion

        public  class repChangeNameOpt : PackBaseSTC
        {
            /// <summary>
            /// One result byte after the header, the same layout as repSignNameOpt.
            /// </summary>
            public byte op_type;
            public repChangeNameOpt()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_CHANGE_NAME_OP_RESULT;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_ ( out op_type );
            }
        }
        public  class repSignNameOpt : PackBaseSTC
        {
            /// <summary>
            /// One result byte after the header.
            /// </summary>
            public byte op_type;
            public repSignNameOpt()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT;
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                bin.Get_ ( out op_type );
            }
        }
        #region 聊天相关
        /**
        @brief	聊天协议块
        */
        public class ChatInfo : PackBaseSTC
        {
            public ChatType chat_type = ChatType.CHAT_INVALID;                           // 聊天类型
            public uint sender_idx = 0;                                                 // 聊天角色索引
            public uint guild_idx = 0;                                                  // 所属烽火台
            public ushort chat_size = 0;                                               // 聊天信息长度
            /// <summary>
            /// Not set by FromBin; it stays null after decoding.
            /// </summary>
            public RepNoticeSystem notice_info = null;                                 //通知信息结构体
            public string chat_txt = string.Empty;                                                  // 聊天信息
            public string sender_name = string.Empty;                                               // 发送人名字
            /// <summary>
            /// Not read from the wire; it stays null after decoding.
            /// </summary>
            public string client_uid = null;                                                        // 客户端标识 (不在协议里)

            public ChatInfo()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_CHAT;
            }

            /// <summary>
            /// The chat type is read as a uint, then sender id, sender name (width 25), guild id
            /// and the ushort size.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);
                uint ub;
                bin.Get_ ( out ub );
                chat_type = ( ChatType )ub;
                bin.Get_ ( out sender_idx );
                sender_name = bin.GetStringData ( 25 );
                bin.Get_ ( out guild_idx );
                bin.Get_ ( out chat_size );
                // 49 is subtracted before the text is taken: a size of 109 leaves 60. A size under
                // 49 wraps in the ushort, so 40 becomes 65527.
                chat_size -= 24 + 24 + 1;
                chat_txt = bin.GetStringData ( chat_size );
            }
        }
        #endregion

        #region 聊天禁言
        public class RepGagResult:PackBaseSTC
        {
            /// <summary>
            /// 1:你已经会被禁言 0:操作成功  2:已经禁言 3:已经解除禁言
            /// </summary>
            public byte status = 0;

            public RepGagResult()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_GAG_RESULT);
            }

            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                // One status byte after the header.
                bin.Get_(out status);
            }
        }
        #endregion

        #region 系统通知相关

        /**
        @brief   系统通知相关
        */
        public class RepNoticeSystem : PackBaseSTC
        {
            public NoticeSystemType  type = NoticeSystemType.NOTICE_SYSTEM_TYPE_NONE;

            /// <summary>
            /// Every sub-record starts null. FromBin creates only the one the type byte selects, so
            /// callers must check for null.
            /// </summary>
            public NscBuyCar m_NscBuyCar = null;

            public NscCollectCarCountMax m_NscCollectCarCountMax = null;

            public NscMainThingLevel m_NscMainThingLevel = null;

            public NscAllMainThingLevel m_NscAllMainThingLevel = null;

            public NscPartsLevel m_NscPartsLevel = null;

            public NscSkillLevel m_NscSkillLevel = null;

            public NscCareerAllMaxStar m_NscCareerAllMaxStar = null;

            public NscVipLevel m_NscVipLevel = null;

            public NscRewardWanted m_NscRewardWanted = null;

            public NscServicingBulletin m_NscServicingBulletin = null;

            public NscIndiana m_NscIndiana = null;

            public NscRankAward m_NscRankAward = null;

            public NscPvpJoin m_NscPVPType_13 = null;

            public NscGroupLevel m_NscGroupLevel = null;

            public RepNoticeSystem()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_NOTICE_SYSTEM);
            }

            /// <summary>
            /// Reads the type byte, then creates and decodes the single matching sub-record.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                byte ua;
                bin.Get_ ( out ua );
                type = ( NoticeSystemType )ua;

                // A type with no case reads nothing further and leaves every sub-record as it was.
                switch (type)
                {
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_BUY_CAR:
                        m_NscBuyCar = new NscBuyCar();
                        m_NscBuyCar.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_COLLECT_CAR_COUNT_MAX:
                        m_NscCollectCarCountMax = new NscCollectCarCountMax();
                        m_NscCollectCarCountMax.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_MAIN_THING_LEVEL_5:
                        m_NscMainThingLevel = new NscMainThingLevel();
                        m_NscMainThingLevel.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_CAR_ALL_MAIN_THING_LEVEL_5:
                        m_NscAllMainThingLevel = new NscAllMainThingLevel();
                        m_NscAllMainThingLevel.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_PARTS_LEVEL:
                        m_NscPartsLevel = new NscPartsLevel();
                        m_NscPartsLevel.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_SKILL_LEVEL:
                        m_NscSkillLevel = new NscSkillLevel();
                        m_NscSkillLevel.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_CAREER_COMPETITION_ALL_5_STAR:
                        m_NscCareerAllMaxStar = new NscCareerAllMaxStar();
                        m_NscCareerAllMaxStar.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_VIP_LEVEL:
                        m_NscVipLevel = new NscVipLevel();
                        m_NscVipLevel.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_REWARD_COMPETITION_WANTED:
                        m_NscRewardWanted = new NscRewardWanted();
                        m_NscRewardWanted.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_SERVICING_BULLETIN:
                        m_NscServicingBulletin = new NscServicingBulletin();
                        m_NscServicingBulletin.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_INDIANA:
                        m_NscIndiana = new NscIndiana();
                        m_NscIndiana.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_RANK_AWARD:
                        m_NscRankAward = new NscRankAward();
                        m_NscRankAward.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_PVP_JOIN:
                        m_NscPVPType_13 = new NscPvpJoin();
                        m_NscPVPType_13.FromBin(bin);
                        break;
                    case NoticeSystemType.NOTICE_SYSTEM_TYPE_GROUP_LEVEL:
                        m_NscGroupLevel = new NscGroupLevel();
                        m_NscGroupLevel.FromBin(bin);
                        break;

                }
            }
        }

        #endregion
        #region 发送赛区实例相关Binary

        /**
        @brief	发送赛区实例
        */
        public class NotifyInstanceInfoUpdate : PackBaseSTC
        {
            public InstanceEventType type = InstanceEventType.ET_INVALID;

            /// <summary>
            /// FromBin never assigns this field, so it stays null after decoding.
            /// </summary>
            public NotifyInstanceInfoTime m_combat_start = null;

            public NotifyInstanceInfoOver m_combat_over = null;

            public NotifyInstanceInfoQuit m_combat_player_quit = null;

            public NotifyInstanceInfoUpdate ()
            {
                SetHeader ( GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_UDPATE );
            }

            /// <summary>
            /// Reads the event type byte, then creates the sub-record for the two handled events.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                byte ua;
                bin.Get_ ( out ua );
                type = ( InstanceEventType )ua;

                // Only combat calculation and player quit carry a payload; other events end after
                // the type byte.
                switch ( type )
                {
                    case InstanceEventType.ET_ING_COMBAT_CALC:
                        m_combat_over = new NotifyInstanceInfoOver ();
                        m_combat_over.FromBin ( bin );
                        break;
                    case InstanceEventType.ET_ING_PLAYER_QUIT:
                        m_combat_player_quit = new NotifyInstanceInfoQuit ();
                        m_combat_player_quit.FromBin ( bin );
                        break;
                }
            }
        }
        #endregion

        #region 交易

        /**
        @brief	交易操作(添加赛车)
        */
        public  class NotifyRaceCarADD:PackBaseSTC
        {
            public ulong car_idx = 0;//赛车全局uid
            public uint car_tid = 0;//赛车模板id

            public NotifyRaceCarADD()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_RACE_CAR_ADD);
            }

            /// <summary>
            /// Reads the ulong car id, then the uint template id.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out car_idx );
                bin.Get_ ( out car_tid );
            }
        }
        #endregion
        #region 获取设置值
        /// <summary>
        /// 设置
        /// </summary>
        public class RepClientSettings : PackBaseSTC
        {
            public CharacterClientSettings bin_client_settings = new CharacterClientSettings();
            public RepClientSettings ()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_CLIENT_SETTINGS);
            }

            /// <summary>
            /// The settings block is decoded in place into the pre-created object.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin_client_settings.FromBin(bin);
            }
        }
        #endregion

        #region 十六转盘相关 rep_lotttery_award_list
        public class RepLotteryAwardListBase : PackBaseSTC
        {
            public byte is_over = 0; // 列表是否发送完毕

            public uint rule_idx = 0;

            public RepLotteryAwardListBase()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_LOTTTERY_AWARD_LIST);
            }

            /// <summary>
            /// Reads is_over, then the uint rule index; the subclass reads the count next.
            /// </summary>
            public override void FromBin(ByteArray bin)
            {
                base.FromBin(bin);

                bin.Get_(out is_over);

                bin.Get_(out rule_idx);
            }
        }

        public class LottertInfo2C
        {
            public ushort lattice_idx = 0;// 转盘类型

            public uint count = 0;// 次数

            public uint expend = 0;// 花费

            public LottertInfo2C()
            { }

            /// <summary>
            /// Three fields: lattice_idx (ushort), count and expend (uints).
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                bin.Get_(out lattice_idx);

                bin.Get_(out count);

                bin.Get_(out expend);
            }
        };

        public class RepLotteryAwardList : RepLotteryAwardListBase
        {
            public ushort amount = 0;

            /// <summary>
            /// At most 20 entries. A larger amount throws IndexOutOfRangeException.
            /// </summary>
            public LottertInfo2C [ ] elems = new LottertInfo2C[ 20 ];

            public RepLotteryAwardList ()
            { }

            /// <summary>
            /// Returns null for indexes at or past amount.
            /// </summary>
            public LottertInfo2C Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /// <summary>
            /// Reads the count, then that many LottertInfo2C records.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin ( bin );

                bin.Get_ ( out amount );

                for ( uint i = 0 ; i < amount ; ++i )
                {
                    elems [ i ] = new LottertInfo2C ();
                    elems [ i ].FromBin ( bin );
                }
            }
        };
        #endregion
        #region indiana 相关
        /**
        @brief	夺宝结果(基础数据块)
        */
        public class RepIndianaResultBase : PackBaseSTC
        {
            /// <summary>
            /// Sets only the message id; the list subclass reads the count right after the header.
            /// </summary>
            public RepIndianaResultBase()
            {
                SetHeader(GameEvent.WebEvent.kMSGIDX_REP_INDIANA_RESULT);
            }
        };

        /**
        @brief	夺宝结果列表
        */
        public class RepIndianaResultList : RepIndianaResultBase
        {
            public ushort amount = 0;	/**< 数量 */

            /// <summary>
            /// Uses the chest effect element, so each entry has the same variable layout: type,
            /// value, and expend only for specify-item effects. Holds up to 16.
            /// </summary>
            public RepCheskEffectElem[] elems = new RepCheskEffectElem[ 16 ]; // reusing Chest.

            public RepIndianaResultList ()
            { }

            /// <summary>
            /// Returns null for indexes at or past amount.
            /// </summary>
            public RepCheskEffectElem Get ( ushort index )
            {
                if ( index >= amount )
                {
                    return null;
                }

                return elems [ index ];
            }

            /// <summary>
            /// Elements are read in sequence because their length depends on each effect type.
            /// </summary>
            public override void FromBin ( ByteArray bin )
            {
                base.FromBin(bin);
                bin.Get_(out amount);

                for (uint i = 0;i < amount ; ++i)
                {
                    elems[i] = new RepCheskEffectElem();
                    elems[i].FromBin(bin);
                }
            }
        };

        public class IndianaListElem
        {
            public UseEffectType effect_type = UseEffectType.USE_ITEM_EFFECT_NULL;/**< 物品结果效果类型 */
            public uint value = 0;                                         /**< 效果值 */
            public ushort expend = 0;                                      /**< 追加扣除的物品(宝箱物品) */

            public IndianaListElem()
            {}

            /// <summary>
            /// Same layout as RepCheskEffectElem: type byte and uint value, plus a ushort expend
            /// only for USE_ITEM_EFFECT_SPECIFY_ITEM.
            /// </summary>
            public void FromBin(ByteArray bin)
            {
                byte ua;

                bin.Get_ ( out ua );
                effect_type = ( UseEffectType )ua;
                bin.Get_ ( out value );

                if ( effect_type == UseEffectType.USE_ITEM_EFFECT_SPECIFY_ITEM )
                {
                    bin.Get_ ( out expend );
                }
            }
        };
        #endregion
        #endregion
    }
    #endregion
}
