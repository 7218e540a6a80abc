/*
 * Builds the byte payloads of the client's outgoing requests to the game server. Each nested
 * request class extends PackBaseCTS and sets its message id in the constructor. That id comes
 * either from the constants declared here or from WebEvent, and is assigned to header directly or
 * passed through SetHeader. Each overridden ToBin writes the base class's bytes first and then its
 * own fields, in a fixed order, into a fresh ByteArray. No field names or tags are written, so the
 * order and width of each Put is the whole layout, and most enums are cast down to one byte.
 * Callers fill the public fields after construction and call ToBin last; several requests read a
 * count or list that must be set to match.
 */
using System;
using System.Collections.Generic;
using Net;
using static GameEvent;
using zenvodor.app.unit;
using zenvodor.app.item;
using zenvodor.app.treasure;
using zenvodor.app.scene;
using zenvodor.app.shop;
using zenvodor.app.chat;
using zenvodor.app.award;
using zenvodor.app.achievement;
using zenvodor.app.activity;
using zenvodor.app.team;
using zenvodor.app.rank;


namespace  zenvodor.protocol {

    /** 本文件自动生成,请不要直接修改*/


	public class c2ss
	{

		public const ushort kMSGIDX_SCENE_RES_LOADED = 5001; 	//场景加载完成消息	
		public const ushort kMSGIDX_DEBUG_COMMAND = 5002; 	//测试按钮消息

		/// <summary>
		/// The members carry explicit values rather than default ones, so reordering them cannot
		/// shift the numbers that go on the wire.
		/// </summary>
		public enum AttributeType	// 奖励的属性类型 (值同 UnitModType)
		{
			GOLD = 4,		// 金币
			HONOUR = 57,	// 荣誉
		}


		/// <summary>
		/// Has no fields of its own, so the message id is the entire request and ToBin returns just
		/// the base bytes.
		/// </summary>
		public class SceneResLoaded : PackBaseCTS
		{
			public SceneResLoaded()
			{
				this.header = kMSGIDX_SCENE_RES_LOADED;
			}

			/// <summary>
			/// Uses the same wrap-the-base pattern as the larger requests, with nothing appended
			/// after base.ToBin().
			/// </summary>
			public override byte[] ToBin()
			{
				ByteArray _ba = new ByteArray( );
				_ba.Put(base.ToBin());
				return _ba.GetData();
			}

		}


		/// <summary>
		/// Sends a variable-length byte string: a two-byte length, then only the first content_len
		/// bytes of content.
		/// </summary>
		public class DebugCommand : PackBaseCTS
		{

			/// <summary>
			/// Sizes the content buffer to CONTENT_LIMIT + 1, which is 401 bytes.
			/// </summary>
			private enum ELimit: int
			{
				CONTENT_LIMIT = 400,
			}

			public ushort content_len;
			/// <summary>
			/// The buffer is 401 bytes long. A content_len above 401 makes the loop in ToBin index
			/// past its end and throw IndexOutOfRangeException.
			/// </summary>
			public byte[] content = new byte[(int)ELimit.CONTENT_LIMIT + 1];



			public DebugCommand()
			{
				this.header = kMSGIDX_DEBUG_COMMAND;
			}

			public override byte[] ToBin()
			{
				ByteArray _ba = new ByteArray();
				_ba.Put(base.ToBin());
				// The length goes first so the receiver knows how many raw bytes follow. With
				// content_len 5, the payload after the base bytes is 2 + 5 = 7 bytes.
				_ba.Put(content_len);
				for (ushort i = 0; i < content_len; ++i)
				{
					_ba.Put(content[i]);
				}
				return _ba.GetData();
			}
		}


		/// <summary>
		/// ReqTransfer stamps this id as its header.
		/// </summary>
		public const ushort kMSGIDX_REQ_TRANSFER = 5004;

		public const ushort kMSGIDX_REQ_CHANE_CITY = 5016;		// 切换城市
		/// <summary>
		/// ReqCharNameListBase stamps this id as its header.
		/// </summary>
		public const ushort kMSGIDX_REQ_CHAR_NAME_LIST = 5020;	// 请求批量查询玩家名字



		/// ////////////////////////////////////////////////////////
		// 赛车
		public const ushort kMSGIDX_REQ_SELECT_CAR_GIRL = 5150;		// 设置车的女郎开关状态
		public const ushort kMSGIDX_REQ_OPERATOR_CAR_GIRL = 5151;	// 操作(上，删，发送玫瑰)一个车的女郎
		public const ushort kMSGIDX_REQ_GET_TREASURE = 5340;		// 请求打开or扫荡夺宝二楼宝箱
		public const ushort kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD = 5120;	// 请求领取成就奖励
		public const ushort kMSGIDX_REQ_ACHIEVEMENT_TEST = 5121;		// 测试通知成就进度
		public const ushort kMSGIDX_REQ_RECEIVE_VIP_PRESENT = 5320;	// 领取VIP在线礼包
		public const ushort kMSGIDX_REQ_DRIVE_LEVEL = 5170;			// 提升激情等级
		/// <summary>
		/// ReqCarTeamOperation sets its header from WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION and not
		/// from this constant, so editing this value does not change that request.
		/// </summary>
		public const ushort kMSGIDX_REQ_CAR_TEAM_OPERATION = 5180;	// 车团 操作
		public const ushort kMSGIDX_REQ_CAR_TEAM_HISTORY_RANK = 5601;	// 车团 获取往期排行榜请求
		public const ushort kMSGIDX_REQ_PRESENT_ENERGY = 5315;		// 赠送友情赛车体力
		public const ushort kMSGIDX_REQ_LOAD_TX_FRIEND_LIST = 5316;	// 从平台获取到的好友列表
		public const ushort kMSGIDX_REQ_FRIEND_OPERATOR = 5317;	// 好友操作
		public const ushort kMSGIDX_REQ_PLAYER_DETAIL_INFO = 5318;	// 玩家详细资料
		public const ushort kMSGIDX_REQ_SEARCH_PLAYER = 5319;		// 搜索玩家



        ///////////////////////////////////////////////////////////////////
        // 物品
        public const ushort kMSGIDX_REQ_ITEM_USE = 5500;  // 使用消耗性物品
		/// <summary>
		/// ItemEquip stamps this id. ItemUnladeEquip uses the next one and has the same byte
		/// layout.
		/// </summary>
		public const ushort kMSGIDX_REQ_ITEM_EQUIP = 5501;  // 装备物品
		public const ushort kMSGIDX_REQ_ITEM_UNEQUIP = 5502;  // 卸装备物品
		public const ushort kMSGIDX_REQ_ITEM_LEVELUP = 5503;  // 零部件精炼
		public const ushort kMSGIDX_REQ_ITEM_COMPOSE = 5504;  // 合成物品
		public const ushort kMSGIDX_REQ_ITEM_CREATE = 5505;  // 创建物品
		public const ushort kMSGIDX_REQ_ITEM_QUERYBAG = 5506;  // 查询背包信息
		public const ushort kMSGIDX_REQ_MAIN_THING_LEVELUP = 5507;  // 赛车／茶具 精炼
		/// <summary>
		/// ReqItemSell stamps this id in its constructor.
		/// </summary>
		public const ushort kMSGIDX_REP_ITEM_SELL = 5509;  // 出售物品
	    public const ushort kMSGIDX_REQ_ITEM_COMPOSE_MATER = 5510; //批量合成零部件


        ///////////////////////////////////////////////////////////////////
        public const ushort kMSGIDX_REQ_GET_TASK_AWARD = 5620;		// 领任务奖励
        public const ushort kMSGIDX_REQ_TASK_TEST = 5621;    			// 处理任务协议测试


        ///////////////////////////////////////////////////////////////////
        // 在线功能相关
        public const ushort kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS = 5130;	//领取在线时间奖励


        //////////////////////////////////////////////////////////////////////
        ///
        public const ushort kMSGIDX_REQ_MALL_BUY_TYPE = 5110;  //购买物品
        /// <summary>
        /// PhysicalBuyObject stamps this id. Its request carries no payload.
        /// </summary>
        public const ushort kMSGIDX_REQ_BUY_PHYSICAL = 5080;  //购买体力
        
        /// <summary>
        /// ReqInstancePassInfo stamps this id.
        /// </summary>
        public const ushort kMSGIDX_REQ_INSTANCE_PASS_INFO = 5301;
        /// <summary>
        /// ReqGlabalReflashSceneInfo stamps this id.
        /// </summary>
        public const ushort kMSGIDX_REQ_GLOBAL_REFLASH_SCENE_INFO = 5302;

        ////////////////////////////////////////////////////
        public const ushort kMSGIDX_REQ_RANK_OBJ = 5600;  // 请求查询排行/搜索榜

        ///////////////////////////////////////////////////////////////////
		// 公告
		public const ushort kMSGIDX_REQ_NOTICE_AWARD = 5160;		// 领取公告奖励

		public const ushort kMSGIDX_REQ_GET_CHAR_NOTICE_LIST = 5161;		// GM 系统公告-请求公告列表

		/////////////////////////////////////////////////////////////////
		// 信件
		public const ushort kMSGIDX_REQ_MAIL_LIST = 5090;		// 请求信件列表
		public const ushort kMSGIDX_REQ_READ_MAIL = 5091;		// 请求阅读信件正文(设置为已读)
		public const ushort kMSGIDX_REQ_TAKE_MAIL = 5093;		// 请求提取信件附件
		public const ushort kMSGIDX_REQ_DELETE_MAIL = 5094;		// 请求删除信件
		public const ushort kMSGIDX_REQ_MAIL_TEST = 5095;		// 请求信件协议测试接口

		/////////////////////////////////////////////////////////////////
		// 聊天系统
		public const ushort kMSGIDX_REQ_CHAT = 5003;
		/// <summary>
		/// ReqCarBandChatList takes its id from WebEvent instead of this constant.
		/// </summary>
		public const ushort kMSGIDX_REQ_CAR_BAND_CHAT_LIST = 5330;		// 请求车队聊天列表

		///////////////////////////////////////////////////////////////////
		// 系统公告
		public const ushort kMSGIDX_REQ_NOTICE_SYSTEM = 5200;		// 系统公告
		
		

		/// <summary>
		/// ReqCarrerRankChange takes its id from WebEvent, not from this constant.
		/// </summary>
		public const ushort kMSGIDX_REQ_CARRER_RANK_CHANGE = 5311;	
		


		///////////////////////////////////////////////////////////////////
		// 玩家师傅签名
		public const ushort kMSGIDX_REQ_SIGN_NAME_SETTINGS = 5012;
		/// <summary>
		/// reqChamgeName passes this id to SetHeader.
		/// </summary>
		public const ushort kMSGIDX_REQ_CHANE_NAME = 5017;		// 修改名字


		/// <summary>
		/// ReqPaintRaceCar sets its header from the WebEvent member of the same name, not from this
		/// constant.
		/// </summary>
		public const ushort KMSGIDX_REQ_PAINT_RACE_CAR = 5141;		// 车辆涂色


		/// <summary>
		/// ReqClientSettings sets its header from WebEvent.kMSGIDX_REQ_CLIENT_SETTINGS.
		/// </summary>
		public const ushort kMSGIDX_REQ_CLIENT_SETTINGS = 5010;  // 客户端设置信息

		/// <summary>
		/// ReqSaveMoneyCount sets its header from WebEvent.kMSGIDX_REQ_SAVE_MONEY_COUNT.
		/// </summary>
		public const ushort kMSGIDX_REQ_SAVE_MONEY_COUNT = 5611; // 游客存储金钱

        /// <summary>
        /// Requests AI car data. The payload is a four-byte template id, a one-byte amount and the
        /// competition type cast to one byte, six bytes after the base bytes.
        /// </summary>
        public class ReqInsAICarInfo : PackBaseCTS
        {
            public uint car_tmp_id;
            public byte amount;
            public CompetitionType competition_type;

            public ReqInsAICarInfo()
            {
                this.header = (ushort)WebEvent.kMSGIDX_REQ_INS_CAR_AI_INFO;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(car_tmp_id);
                _ba.Put(amount);
                _ba.Put((byte)competition_type);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 赠送Cost来的礼物
        /// </summary>
        public class ReqAwardCostGift : PackBaseCTS
        {
            /// <summary>
            /// Sends no fields: ToBin returns only the base bytes under the WebEvent id cast to
            /// ushort.
            /// </summary>
            public ReqAwardCostGift()
            {
                this.header = (ushort)WebEvent.kMSGIDX_REQ_AWACD_COST_GIFT;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

		//领取VIP卡额外奖励
		public class ReqReceiveVipCardReward : PackBaseCTS
		{
			/// <summary>
			/// Has no payload, so the WebEvent id alone identifies the claim.
			/// </summary>
			public ReqReceiveVipCardReward()
			{
				this.header = (ushort)WebEvent.kMSGIDX_REQ_RECEIVE_VIP_CARD_REWARD;
			}
			
			public override byte[] ToBin()
			{
				ByteArray _ba = new ByteArray();
				_ba.Put(base.ToBin());
				return _ba.GetData();
			}		
		}

        //活动奖励领取
        public class ReqActiveAward : PackBaseCTS
        {
            /// <summary>
            /// This is the only payload byte. ToBin writes it directly after the base bytes, so
            /// values are limited to 0 to 255.
            /// </summary>
            public byte rule;
            public ReqActiveAward()
            {
                // Passes the WebEvent value to SetHeader instead of assigning header directly.
                // Many of the later requests follow this pattern.
                this.SetHeader(WebEvent.kMSGIDX_ACTIVE_AWARD);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(rule);
                return _ba.GetData();
            }
        }

        //活动
        public class ReqActiveTest : PackBaseCTS
        {
            public ActiveType type;
            public uint value;
            public ReqActiveTest()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_ACTIVE_TEST);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The type is cast to one byte and value follows as four bytes, giving five
                // payload bytes.
                _ba.Put((byte)type);
                _ba.Put(value);
                return _ba.GetData();
            }
        }

        //活动兑换码兑换奖励
        public class ReqActiveCodePrize : PackBaseCTS
        {
            public string code;     //兑换码
            public uint codeLen;         //兑换码长度

            public ReqActiveCodePrize()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_GET_ACTIVE_CODE_PRIZE);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The string is written with a width of codeLen + 1, so codeLen must be set to
                // match code before ToBin. For example, codeLen 8 gives a width of 9.
                _ba.Put(code, (int)codeLen + 1);
                return _ba.GetData();
            }
        }

		//领取累计消费次数
		public class ReqTotalOfferRewardTimes: PackBaseCTS
		{
			/// <summary>
			/// Has no payload: the id alone carries the request.
			/// </summary>
			public ReqTotalOfferRewardTimes()
			{
				this.header = (ushort)WebEvent.kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES;
			}

			public override byte[] ToBin()
			{
				ByteArray _ba = new ByteArray();
				_ba.Put(base.ToBin());
				return _ba.GetData();
			}
		}

        public class ItemUse : PackBaseCTS
        {
            public byte group;	// 组
            public ushort slot_id; // 编号
            public ushort count;   // 使用数量
            /// <summary>
            /// The target object is created together with the request, so ToBin can always call
            /// dst_object.ToBin(). Its bytes come last, after group (1 byte), slot_id (2) and count
            /// (2).
            /// </summary>
            public UseDstObject dst_object = new UseDstObject();

            public ItemUse()
            {
                this.header = kMSGIDX_REQ_ITEM_USE;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(group);
                _ba.Put(slot_id);
                _ba.Put(count);
                _ba.Put(dst_object.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Moves an item between two slots. It writes the source owner, group and index, then the
        /// destination owner, group and index. Each group is cast to one byte, each index takes two
        /// bytes, and each UnitID block comes from UnitID.ToBin().
        /// </summary>
        public class ItemEquip : PackBaseCTS
        {
            public UnitID src_unit_id;
            public zenvodor.app.item.ItemGroupID scr_group;   // 组
            public ushort scr_index;    // 源格子索引
            public UnitID dst_unit_id;
            public zenvodor.app.item.ItemGroupID dst_group;   // 组
            public ushort dst_index;    // 目的格子索引


            public ItemEquip()
            {
                this.header = kMSGIDX_REQ_ITEM_EQUIP;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(src_unit_id.ToBin());
                _ba.Put((byte)scr_group);
                _ba.Put(scr_index);
                _ba.Put(dst_unit_id.ToBin());
                _ba.Put((byte)dst_group);
                _ba.Put(dst_index);
                return _ba.GetData();
            }

        }

        /// <summary>
        /// Has the same six fields and byte layout as ItemEquip. Only the header differs, so the
        /// message id alone separates unequip from equip.
        /// </summary>
        public class ItemUnladeEquip : PackBaseCTS
        {
            public UnitID src_unit_id;
            public zenvodor.app.item.ItemGroupID scr_group;   // 组
            public ushort scr_index;    // 源格子索引
            public UnitID dst_unit_id;
            public zenvodor.app.item.ItemGroupID dst_group;   // 组
            public ushort dst_index;    // 目的格子索引

            public ItemUnladeEquip()
            {
                this.header = kMSGIDX_REQ_ITEM_UNEQUIP;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(src_unit_id.ToBin());
                _ba.Put((byte)scr_group);
                _ba.Put(scr_index);
                _ba.Put(dst_unit_id.ToBin());
                _ba.Put((byte)dst_group);
                _ba.Put(dst_index);
                return _ba.GetData();
            }

        }

        public class ItemLevelUp : PackBaseCTS
        {
            public UnitID unit_id; //装备所属者ID
            public zenvodor.app.item.ItemGroupID group_id;
            public ushort index;
            public zenvodor.app.item.ItemGroupID consume_group;  //消耗物品的容器
            public ushort consume_index; //消耗物品的槽位


            public ItemLevelUp()
            {
                this.header = kMSGIDX_REQ_ITEM_LEVELUP;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(unit_id.ToBin());
                _ba.Put((byte)group_id);
                _ba.Put(index);

                // The consumed item's group byte and two-byte slot follow directly after the
                // target's unit id, group and index.
                _ba.Put((byte)consume_group);
                _ba.Put(consume_index);
                return _ba.GetData();
            }
        }

        //零部件精炼
        public class ItemCompose : PackBaseCTS
        {
            public PartActionTypeLevelUpType levelup_type;  //升级方式

            public UnitID unit_id;
            public zenvodor.app.item.ItemGroupID group;  
            public ushort index;
            /// <summary>
            /// Starts as null and must be assigned before ToBin, which reads list.Count. Entries
            /// must be PartsCompostElem: any other type becomes null through the as cast, and the
            /// element loop then throws.
            /// </summary>
            public System.Collections.ArrayList list;  //精炼需要的零部件列表


            public ItemCompose()
            {
                this.header = kMSGIDX_REQ_ITEM_COMPOSE;
            }
         
            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)levelup_type);
                _ba.Put(unit_id.ToBin());
                _ba.Put((byte)group);
                _ba.Put(index);
                // Writes the element count as a ushort, then five bytes per element (a group byte,
                // a slot ushort and a count ushort). Three parts add 2 + 15 = 17 bytes.
                _ba.Put((ushort)list.Count);
                for (int i = 0; i < list.Count; ++i)
                {
                    PartsCompostElem elem = list[i] as PartsCompostElem;
                    _ba.Put((byte)elem.consume_part_group_idx);
                    _ba.Put(elem.consume_part_slot_idx);
                    _ba.Put(elem.count);
                }
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Plain element record for ItemCompose.list. It has no ToBin of its own, so ItemCompose
        /// writes its three fields inline.
        /// </summary>
        public class PartsCompostElem
        {
            public zenvodor.app.item.ItemGroupID consume_part_group_idx;  //消耗物品的容器
            public ushort consume_part_slot_idx;  //消耗物品的槽位
            public ushort count;
        }

        /// <summary>
        /// Writes the unit id block, a group byte, a two-byte index, the four-byte item_idx and the
        /// levelup_type byte, in that order.
        /// </summary>
        public class ItemMainThingLevelUp : PackBaseCTS
        {
            public UnitID unit_id; //装备所属者ID
            public zenvodor.app.item.ItemGroupID group_id;
            public ushort index;

            public uint item_idx;    //所消耗物品 index
            public byte levelup_type;	// 1洗练 2升级

            public System.Collections.ArrayList list = new System.Collections.ArrayList();    // 锻造精炼消耗用

            public ItemMainThingLevelUp()
            {
                this.header = kMSGIDX_REQ_MAIN_THING_LEVELUP;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(unit_id.ToBin());
                _ba.Put((byte)group_id);
                _ba.Put(index);
                _ba.Put(item_idx);
                _ba.Put(levelup_type);

                return _ba.GetData();
            }
        }


        /// <summary>
        /// Writes a group byte, a two-byte index, then item_type and count as four bytes each, for
        /// 11 bytes after the base bytes.
        /// </summary>
        public class ItemCreate : PackBaseCTS
        {
            public zenvodor.app.item.ItemGroupID group;
            public ushort index;   // 目的索引
            public uint item_type; // 物品类型
            public uint count;     // 物品个数

            public ItemCreate()
            {
                this.header = kMSGIDX_REQ_ITEM_CREATE;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)group);
                _ba.Put(index);
                _ba.Put(item_type);
                _ba.Put(count);
                return _ba.GetData();
            }

        }


        /// <summary>
        /// 出售物品
        /// </summary>
        public class ReqItemSell : PackBaseCTS
        {
            public zenvodor.app.item.ItemGroupID group;	// 组
            public ushort index;	// 出售物品的位置
            public uint item_idx;	// 内部ID
            public ushort item_count; // 出售物品数量，合法值>0




            public ReqItemSell()
            {
                this.header = kMSGIDX_REP_ITEM_SELL;
            }

            /// <summary>
            /// The layout is group (1), index (2), item_idx (4) and item_count (2), 9 bytes in
            /// total. ToBin does not check item_count, so a value of 0 is still serialized.
            /// </summary>
            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)group);
                _ba.Put(index);
                _ba.Put(item_idx);
                _ba.Put(item_count);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 批量合成零部件
        /// </summary>
        public class ReqItemComposeElem
        {
            public ushort index;	// 物品的位置
            public ushort item_count; // 物品数量，合法值>0
        }

        /// <summary>
        /// Batch compose request. It sends the rule id and the compose count, then a ushort entry
        /// count and each entry's index and item_count, but only when infoList has entries.
        /// </summary>
        public class ReqItemCompose : PackBaseCTS
        {
            public uint rule_id;
            public ushort count;   // 合成数量，合法值>0
            public List<ReqItemComposeElem> infoList;

            public ReqItemCompose()
            {
                this.header = kMSGIDX_REQ_ITEM_COMPOSE_MATER;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());

                _ba.Put(rule_id);
                _ba.Put(count);

                // A null list is treated like an empty one: no entry count is written, and the
                // payload ends after rule_id and count at 6 bytes. With two entries the payload is
                // 6 + 2 + 2 × 4 = 16 bytes.
                ushort num = infoList != null ? (ushort)infoList.Count : (ushort)0;
                if (infoList != null && num > 0)
                {
                    _ba.Put(num);
                    for (int i = 0; i < num; i++)
                    {
                        ReqItemComposeElem info = infoList[i];
                        _ba.Put(info.index);
                        _ba.Put(info.item_count);
                    }
                }
                return _ba.GetData();
            }
        }

        //领取任务奖励
        public class ReqGetTaskAward : PackBaseCTS
        {
            public uint id;	// 任务
            public byte task_type;	// 任务类型
            public byte pos;				// 日常任务位

            public ReqGetTaskAward()
            {
                this.header = kMSGIDX_REQ_GET_TASK_AWARD;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The payload is task_type followed by pos, one byte each.
                _ba.Put(task_type);
                _ba.Put(pos);
                return _ba.GetData();
            }
        }

        //任务
        public class ReqTaskTest : PackBaseCTS
        {
            public uint task_id;					// 任务ID
            public uint progress_count;	    // 进度值
            public byte task_type;

            public ReqTaskTest()
            {
                this.header = kMSGIDX_REQ_TASK_TEST;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The Put order, not the declaration order, fixes the layout: task_type first,
                // then task_id and progress_count as four bytes each.
                _ba.Put(task_type);
                _ba.Put(task_id);
                _ba.Put(progress_count);
                return _ba.GetData();
            }
        }


        ////////////////////////////////////////////////////////
        // 选车相关

        public class ReqSelectRaceCar : PackBaseCTS
        {
            /// <summary>
            /// Eight-byte car index, the only payload.
            /// </summary>
            public ulong car_idx;

            public ReqSelectRaceCar()
            {
                header = (ushort)GameEvent.WebEvent.kMSGIDX_REQ_SELECT_RACE_CAR;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(car_idx);
                return _ba.GetData();
            }

        }

        /// <summary>
        /// Has no payload: the bag contents are requested by message id alone.
        /// </summary>
        public class ReqQueryItemBag : PackBaseCTS
        {
            public ReqQueryItemBag()
            {
                this.header = kMSGIDX_REQ_ITEM_QUERYBAG;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }


        /////////////////////////////////////////////////
        // 伊人
        public class ReqSelectCarGirl : PackBaseCTS
        {
            public uint girl_id;	// 选择的女郎

            public ReqSelectCarGirl()
            {
                this.header = kMSGIDX_REQ_SELECT_CAR_GIRL;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(girl_id);
                return _ba.GetData();
            }
        }

        public class ReqOperatorCarGirl : PackBaseCTS
        {
            public byte opt_type;
            public uint girl_id;
            public zenvodor.app.item.ItemGroupID group;	// 组
            public ushort index;	// 送玫瑰的位置
            public ushort rose_count;	// 送玫瑰数量


            public ReqOperatorCarGirl()
            {
                this.header = kMSGIDX_REQ_OPERATOR_CAR_GIRL;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // All five fields are written whatever opt_type holds, for 1 + 4 + 1 + 2 + 2 = 10
                // bytes. Fields an operation does not use still occupy their place.
                _ba.Put(opt_type);
                _ba.Put(girl_id);
                _ba.Put((byte)group);
                _ba.Put(index);
                _ba.Put(rose_count);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Sends the treasure mode, cast to one byte, under the kMSGIDX_REQ_GET_TREASURE id
        /// declared above.
        /// </summary>
        public class ReqOpenIndiana : PackBaseCTS
        {
            public TreasureModeType type;

            public ReqOpenIndiana()
            {
                this.header = kMSGIDX_REQ_GET_TREASURE;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)type);
                return _ba.GetData();
            }

        }

        /// <summary>
        /// Stamps the WebEvent kMSGIDX_REQ_OPEN_INDIANA id, not the GET_TREASURE constant that
        /// ReqOpenIndiana uses.
        /// </summary>
        public class ReqSeparate : PackBaseCTS
        {
            public uint rule_idx;             //夺宝碎片ID
            public zenvodor.app.item.ItemGroupID group;	// 碎片宝箱物品容器
            public ushort index;             //被消耗物品的槽位

            public ReqSeparate()
            {
                SetHeader(WebEvent.kMSGIDX_REQ_OPEN_INDIANA);
                // Defaults to the warehouse inventory group. Callers may overwrite group and index
                // before ToBin.
                group = zenvodor.app.item.ItemGroupID.ITEM_STORAGE_TYPE_INVENTORY_WAREHOUSE;

                // 背包中的物品一律用0标识。 该字段用于分解合成赠送时使用。
                index = 0;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The layout is rule_idx (4 bytes), group (1) and index (2), 7 bytes in total.
                _ba.Put(rule_idx);
                _ba.Put((byte)group);
                _ba.Put(index);
                return _ba.GetData();
            }
        }


        ///////////////////////////////////////////////////////
        // achievement
        public class ReqGetAchievementAward : PackBaseCTS
        {
            public AchievementType achievement_type;
            public byte award_progress;

            public ReqGetAchievementAward()
            {
                header = kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // Writes the achievement type cast to one byte, then the award step as one byte.
                _ba.Put((byte)achievement_type);
                _ba.Put(award_progress);
                return _ba.GetData();
            }
        }

        public class ReqAchievementTest : PackBaseCTS
        {
            public AchievementType achievement_type;
            /// <summary>
            /// Defaults to 0, so a request that is never filled in reports zero progress.
            /// </summary>
            public uint progress_count = 0;

            public ReqAchievementTest()
            {
                header = kMSGIDX_REQ_ACHIEVEMENT_TEST;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)achievement_type);
                _ba.Put(progress_count);
                return _ba.GetData();
            }
        }



        /////////////////////////////////////////////
        // 在线功能相关

        public class ReqReceiveVIPPresent : PackBaseCTS
        {
            /// <summary>
            /// Sent whole as eight bytes, the only payload.
            /// </summary>
            public ulong reward_flag;

            public ReqReceiveVIPPresent()
            {
                header = kMSGIDX_REQ_RECEIVE_VIP_PRESENT;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(reward_flag);
                return _ba.GetData();
            }
        }


        /// <summary>
        /// Three single bytes: the operation, the drive type and the level.
        /// </summary>
        public class ReqDriveLevel : PackBaseCTS
        {
            public DriveLevelOptType opt_type;
            public DriveType drive_type;
            public byte level;

            public ReqDriveLevel()
            {
                header = kMSGIDX_REQ_DRIVE_LEVEL;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)opt_type);
                _ba.Put((byte)drive_type);
                _ba.Put(level);
                return _ba.GetData();
            }
        }


        /// ////////////////////////////////////////////////////////////
        //车团操作
        public class ReqCarTeamOperation : PackBaseCTS
        {
            public CarTeamEventType event_type;		//操作类型
            public JoinMemberType join_member_type;	//申请人类型
            public GroupJoinType join_type;			// 进团类型
            public PurviewType purview_type;			// 进团权限
            public string team_name;			//创建车队用的车队名称
            public uint car_team_idx;	//加入／关于：想要加入／想要设置 车队的IDX
            public uint char_idx;			//加入／修改：申请人IDX／被修改的成员IDX
            public ulong list_idx;			// 申请列表中成员的IDX
            public byte morale_index;	//创建车队：车队风气类型；进团类型：低风气等级/给多少职权
            public byte pos;					//被修改的成员位置
            public uint alms_funds;          //捐献车团经费
            public byte page;                       //查看申请玩家的页码
            public byte fleet_lv;            //车队升级
            public byte car_team_instance_station;       //车队要修改的副本状态

            public uint max_integer;      //车队积分上限(0-100)
            public ReqCarTeamOperation()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)event_type);
                // Marks where the event-specific data starts, just after the event type byte. The
                // data area runs exactly 20 bytes from here and ends at curr_idx.
                int header_idx = _ba.Length;
                //数据区固定大小 20
                int curr_idx = header_idx + 20;


                // Each case writes only the fields its event uses, in its own order. The
                // appendMargin call after the switch then pads from the current length up to
                // curr_idx. For every case below, the gap is between 0 and 20, so the byte cast
                // holds it.
                switch (event_type)
                {
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_CREATE:
                        // A name at a 19-byte width plus one morale byte fills the whole 20-byte
                        // area, so no padding follows.
                        _ba.Put(team_name, 19);//舍弃2位字节
                        _ba.Put(morale_index);
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_JOIN:
                        // JOIN writes 4 + 1 + 4 = 9 bytes, so 11 padding bytes follow.
                        _ba.Put(car_team_idx);
                        _ba.Put((byte)join_member_type);
                        _ba.Put(char_idx);
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_INTEGER_CHANGE:   //升级/修改车队积分
                        // Writes the station byte and four-byte limit (5 bytes), so 15 padding
                        // bytes follow.
                        _ba.Put(car_team_instance_station);
                        _ba.Put(max_integer);
                        break;
                    case CarTeamEventType.CAR_TEAM_EVENT_TYPE_DELETE_MEMBER:
                        // Writes pos before char_idx, the reverse of the purview case below. This
                        // takes 5 bytes, so 15 padding bytes follow.
                        _ba.Put(pos);
                        _ba.Put(char_idx);
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_PURVIEW_TYPE:	// 设置权限类型
                        // Writes char_idx, pos and the purview byte (6 bytes), so 14 padding bytes
                        // follow.
                        _ba.Put(char_idx);
                        _ba.Put(pos);
                        _ba.Put((byte)purview_type);
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_AIMS_FUNDS:	// 捐献车团经费
                        // A four-byte amount, so 16 padding bytes follow.
                        _ba.Put(alms_funds);
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_SET_JOIN_TYPE:	// 设置车团进入类型
                        // Two single bytes, so 18 padding bytes follow.
                        _ba.Put((byte)join_type);
                        _ba.Put(morale_index);
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_APPLY_LIST_TYPE:	// 设置申请列表身份升降
                        // 8 + 1 = 9 bytes, so 11 padding bytes follow.
                        _ba.Put(list_idx);
                        _ba.Put(page);
                        break;
                    case CarTeamEventType.GROUP_EVENT_TYPE_UP_LEVEL_TYPE:	// 车队升级
                        // A single byte, so 19 padding bytes follow.
                        _ba.Put(fleet_lv);
                        break;
                    // Events not listed write nothing here, so the whole 20-byte area is padding.
                    default:
                        break;
                }
                //数据区补齐到固定长度
                _ba.appendMargin((byte)(curr_idx - _ba.Length));
                return _ba.GetData();
            }
        }

        //车队排行榜
        public class ReqCarTeamLevelRank : PackBaseCTS
        {
            public uint begin_ranking;	//请求排行榜起始位置
            public uint count;			//请求数量
            public ReqCarTeamLevelRank()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CAR_TEAM_LEVEL_RANK);
            }
            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // Writes begin_ranking, then count, four bytes each.
                _ba.Put(begin_ranking);
                _ba.Put(count);
                return _ba.GetData();
            }
        }

        //写入车队的宣言
        public class ReqSetGroupPlacard : PackBaseCTS
        {
            public string placard;			//宣言
            public ReqSetGroupPlacard()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_GROUP_SET_PLACARD);
            }
            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The placard is written with a width argument of 193.
                _ba.Put(placard, 193);
                return _ba.GetData();
            }
        }

        /// ////////////////////////////////////////////////////
        //发送体力
        public class ReqPresentEnergy : PackBaseCTS
        {
            public uint char_id;                //  点击这个人的头像，向他送友情赛车的体力

            public ReqPresentEnergy()
            {
                header = kMSGIDX_REQ_PRESENT_ENERGY;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(char_id);
                return _ba.GetData();
            }
        }

        //请求TX好友列表
        public class ReqLoadTXFriendList : PackBaseCTS
        {
            public byte is_finish;//如果是32的倍数值，就FALSE代表没接收完  ，小于32标志都ＴＲＵＥ接收完毕
            /// <summary>
            /// Fixed at 32 slots. ToBin sends every slot, filled or not, so unused slots go out as
            /// 0. The payload stays at 1 + 32 × 4 = 129 bytes unless the array is replaced.
            /// </summary>
            public uint[] char_id = new uint[32];
            public ReqLoadTXFriendList()
            {
                header = kMSGIDX_REQ_LOAD_TX_FRIEND_LIST;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(is_finish);
                for (int i = 0; i < char_id.Length; i++)
                {
                    _ba.Put(char_id[i]);
                }
                return _ba.GetData();
            }
        }

        /// 好友操作
        public class ReqFriendOP : PackBaseCTS
        {
            public byte is_finish;
            public byte op_type;
            /// <summary>
            /// Starts as null and must be assigned before ToBin, which reads its Length. The count
            /// goes out as a ushort before the ids.
            /// </summary>
            public uint[] char_id;
            public ReqFriendOP()
            {
                header = kMSGIDX_REQ_FRIEND_OPERATOR;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(is_finish);
                _ba.Put(op_type);
                // With three ids, the payload is is_finish, op_type, a two-byte count and 12 bytes
                // of ids, 16 bytes in total.
                ushort len = (ushort)char_id.Length;
                _ba.Put(len);
                for (int i = 0; i < len; i++)
                {
                    _ba.Put(char_id[i]);
                }
                return _ba.GetData();
            }
        }
        //玩家详细资料
        public class ReqPlayerDetailInfo : PackBaseCTS
        {
            public uint char_id;
            public byte op_type;            //1,sns_list 2,sns_search 3,sns_apply_list 4,sns_recommend

            public ReqPlayerDetailInfo()
            {
                header = kMSGIDX_REQ_PLAYER_DETAIL_INFO;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(char_id);
                _ba.Put(op_type);
                return _ba.GetData();
            }
        }

        //搜索玩家
        public class ReqSearchPlayer : PackBaseCTS
        {
            /// <summary>
            /// Searches by numeric id only: four bytes after the base bytes.
            /// </summary>
            public uint char_id;
            public ReqSearchPlayer()
            {
                header = kMSGIDX_REQ_SEARCH_PLAYER;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(char_id);
                return _ba.GetData();
            }
        }



        /// <summary>
        /// 购买物品基类
        /// </summary>
        public class ShopBuyObject : PackBaseCTS
        {
            public CommodityMainType type;
            public uint object_idx;
            /// <summary>
            /// A single byte, so one request buys at most 255.
            /// </summary>
            public byte num;
            public ShopBuyObject()
            {
                this.header = kMSGIDX_REQ_MALL_BUY_TYPE;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The enum passes through int before being cast to byte, so only its low byte is
                // sent.
                _ba.Put((byte)(int)type);
                _ba.Put(object_idx);
                _ba.Put(num);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 购买体力
        /// </summary>
        public class PhysicalBuyObject : PackBaseCTS
        {
            /// <summary>
            /// Has no payload: the energy purchase is identified by its id alone.
            /// </summary>
            public PhysicalBuyObject()
            {
                this.header = kMSGIDX_REQ_BUY_PHYSICAL;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Body-less query sent under the constant declared above.
        /// </summary>
        public class ReqInstancePassInfo : PackBaseCTS
        {
            public ReqInstancePassInfo()
            {
                header = kMSGIDX_REQ_INSTANCE_PASS_INFO;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Body-less request: the id is the whole message.
        /// </summary>
        public class ReqGlabalReflashSceneInfo : PackBaseCTS
        {
            public ReqGlabalReflashSceneInfo()
            {
                header = kMSGIDX_REQ_GLOBAL_REFLASH_SCENE_INFO;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 请求查询排行榜
        /// </summary>
        public class ReqRankObj : PackBaseCTS
        {
            public zenvodor.app.rank.ERankType rank_type;
            public zenvodor.app.rank.ERankTimeType rank_time_type;
            public zenvodor.app.scene.CompetitionType instance_type;
            public byte instance_idx;

            public ReqRankObj()
            {
                this.header = (ushort)kMSGIDX_REQ_RANK_OBJ;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // Four single bytes: rank type, time window type, instance type and instance
                // index.
                _ba.Put((byte)rank_type);
                _ba.Put((byte)rank_time_type);
                _ba.Put((byte)instance_type);
                _ba.Put(instance_idx);
                return _ba.GetData();
            }

        }

        /// <summary>
        /// Has no payload. The id is taken from WebEvent and cast to ushort.
        /// </summary>
        public class ReqTurnTable : PackBaseCTS
        {
            public ReqTurnTable()
            {
                header = (ushort)WebEvent.kMSGIDX_REQ_TURN_TABLE;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }

        }

        public class ReqTransfer : PackBaseCTS
        {
            /// <summary>
            /// Initialised from GlobalCacheValueManager.MainUISceneId when the request is
            /// constructed, so a request that is never changed targets that scene.
            /// </summary>
            public uint dst_scene_type_idx = GlobalCacheValueManager.MainUISceneId; //目标场景类型索引
            public ulong dst_scene_obj_idx;    //暂时只用于切换主城的ID
            public bool is_backup;
            /// <summary>
            /// Created together with the request. Its own ToBin supplies the trailing bytes, which
            /// come after the scene type (4 bytes), the scene object (8) and the is_backup flag.
            /// </summary>
            public EnterInstanceCondition condition = new EnterInstanceCondition();

            public ReqTransfer()
            {
                header = kMSGIDX_REQ_TRANSFER;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(dst_scene_type_idx);
                _ba.Put(dst_scene_obj_idx);
                _ba.Put(is_backup);
                _ba.Put(condition.ToBin());
                return _ba.GetData();
            }
        }

        //切换城市
        public class ReqChangeCity : PackBaseCTS
        {
            /// <summary>
            /// Four-byte city index, the only payload.
            /// </summary>
            public uint city_idx;

            public ReqChangeCity()
            {
                header = kMSGIDX_REQ_CHANE_CITY;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(city_idx);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Batch name lookup. It writes a ushort count taken from the array length, then every id
        /// in the array.
        /// </summary>
        public class ReqCharNameListBase : PackBaseCTS
        {
            /// <summary>
            /// Has 50 slots by default, and all of them are sent, so a caller asking for fewer
            /// names leaves the rest at 0. Assigning a shorter array shrinks both the count and the
            /// payload.
            /// </summary>
            public uint[] char_id = new uint[50];

            public ReqCharNameListBase()
            {
                header = kMSGIDX_REQ_CHAR_NAME_LIST;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // With the default array, the count is 50 and the ids take 200 bytes.
                ushort length = (ushort)char_id.Length;
                _ba.Put(length);
                for (int i = 0; i < char_id.Length; i++)
                {
                    _ba.Put(char_id[i]);
                }
                return _ba.GetData();
            }
        }


        /* 打开活动界面获取活动信息
		 */
        public class ReqOpenActivityList : PackBaseCTS
        {
            /// <summary>
            /// Has no payload. The WebEvent id alone asks for the activity list.
            /// </summary>
            public ReqOpenActivityList()
            {
				this.header = (ushort)GameEvent.WebEvent.kMSGIDX_REQ_OPEN_ACTIVITY_INIT_LIST;
			}

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Sends the chosen reward type cast to one byte.
        /// </summary>
        public class ReqOnlineReceiveAwards : PackBaseCTS
        {
            public OnlineType online_type;		//领取什么奖励

            public ReqOnlineReceiveAwards()
            {
                header = kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)online_type);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 请求领取系统公告奖励
        /// </summary>
        public class ReqGetNoticeAward : PackBaseCTS
        {
            public uint message_idx;//系统公告的INDEX

            public ReqGetNoticeAward()
            {
                header = kMSGIDX_REQ_NOTICE_AWARD;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(message_idx);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// GM 系统公告-请求公告列表
        /// </summary>
        public class ReqGetCharNoticeList : PackBaseCTS
        {

            /// <summary>
            /// Has no payload: the notice list is requested by id alone.
            /// </summary>
            public ReqGetCharNoticeList()
            {
                header = kMSGIDX_REQ_GET_CHAR_NOTICE_LIST;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }


        /// <summary>
        /// Has no payload: the mail list is requested by id alone.
        /// </summary>
        public class ReqMailList : PackBaseCTS
        {
            public ReqMailList()
            {
                header = kMSGIDX_REQ_MAIL_LIST;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Eight-byte mail index, the only payload.
        /// </summary>
        public class ReqReadMail : PackBaseCTS
        {
            public ulong mail_message_idx;	// 要请求详情的信件INDEX

            public ReqReadMail()
            {
                header = kMSGIDX_REQ_READ_MAIL;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(mail_message_idx);
                return _ba.GetData();
            }

        }

        /// <summary>
        /// Writes the eight-byte mail index, then the one-byte delete flag.
        /// </summary>
        public class ReqTakeMail : PackBaseCTS
        {
            public ulong mail_message_idx;		// 请求提取附件所属信件INDEX
            public byte delete_mail;			// 1 自动删除， 0 或其他 一定不删除

            public ReqTakeMail()
            {
                header = kMSGIDX_REQ_TAKE_MAIL;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(mail_message_idx);
                _ba.Put(delete_mail);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Base class of ReqDeleteMail. Its constructor sets the delete-mail id, which
        /// ReqDeleteMail inherits through its empty constructor. Its ToBin supplies the header
        /// bytes that the derived ToBin starts with.
        /// </summary>
        public class ReqDeleteMailBase : PackBaseCTS
        {
            public ReqDeleteMailBase()
            {
                header = kMSGIDX_REQ_DELETE_MAIL;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        public class ReqDeleteMail : ReqDeleteMailBase
        {
            public ushort amount;		// 本包中所含被删除的邮件数，合法取值[1, 50]
            /// <summary>
            /// A fixed buffer of 50 slots. Only the first amount entries are sent.
            /// </summary>
            public ulong[] elems = new ulong[50];

            public ReqDeleteMail() { }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());

                // Clamps the value and stores it back into the field, so after ToBin amount is
                // never above 50. With amount 60, only elems[0] to elems[49] are written and
                // amount reads 50 afterwards. With amount 0, only the count is sent.
                if (amount > 50) amount = 50;
                _ba.Put(amount);
                for (uint i = 0; i < amount; i++)
                {
                    _ba.Put(elems[i]);
                }
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Body-less request sent under the mail test constant.
        /// </summary>
        public class ReqMailTest : PackBaseCTS
        {
            public ReqMailTest()
            {
                header = kMSGIDX_REQ_MAIL_TEST;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        public class ReqCalcInstanceResult : PackBaseCTS
        {
            /// <summary>
            /// Created together with the request. Every payload byte comes from
            /// InstanceResult.ToBin().
            /// </summary>
            public InstanceResult result = new InstanceResult();


            public ReqCalcInstanceResult()
            {
                header = (ushort)WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(result.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Has no payload. The WebEvent id is cast to ushort.
        /// </summary>
        public class ReqInstanceBuyItem : PackBaseCTS
        {
            public ReqInstanceBuyItem()
            {
                header = (ushort)WebEvent.kMSGIDX_REQ_INSTANCE_BUY_ITEM;
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 改变系统时间
        /// </summary>
        public class ReqChangeWinSysTime : PackBaseCTS
        {

            /// <summary>
            /// Six two-byte parts, written in declaration order from year to second, for 12 bytes.
            /// </summary>
            public ushort year;
            public ushort month;
            public ushort day;
            public ushort hour;
            public ushort minute;
            public ushort second;
            public ReqChangeWinSysTime()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CHANGE_WINDOWS_SYS_TIME);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(year);
                _ba.Put(month);
                _ba.Put(day);
                _ba.Put(hour);
                _ba.Put(minute);
                _ba.Put(second);
                return _ba.GetData();
            }
        }

        #region 激情模式
        /// <summary>
        /// // 客户端发送的道具
        /// </summary>
        public class ClientPropEle
        {
            public ushort amount;
            public uint prop_id;
            /// <summary>
            /// Serializes one prop as amount (2 bytes) then prop_id (4). It writes no header,
            /// because it is only appended inside ReqDeleteInsUsedItem.
            /// </summary>
            public byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(amount);
                _ba.Put(prop_id);
                return _ba.GetData();
            }
        }
        /// <summary>
        /// 删除激情模式已使用的道具
        /// </summary>
        public class ReqDeleteInsUsedItem : PackBaseCTS
        {
            /// <summary>
            /// 使用数量
            /// </summary>
            public byte use_amount;
            /// <summary>
            /// 使用道具列表
            /// </summary>
            public List<ClientPropEle> prop_use_list = new List<ClientPropEle>();
            public ReqDeleteInsUsedItem()
            {
                SetHeader(WebEvent.kMSGIDX_REQ_INS_DELETE_USED_ITEM);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(use_amount);
                // Loops over use_amount, not over the list length. The list needs at least
                // use_amount entries or indexing throws, and entries beyond use_amount are not
                // sent. Two props make 1 + 2 × 6 = 13 bytes.
                for (int i = 0; i < use_amount; i++)
                {
                    _ba.Put(prop_use_list[i].ToBin());
                }
                return _ba.GetData();
            }

        }
        #endregion

        /// <summary>
        /// Sends the name as a field padded out to 25 bytes.
        /// </summary>
        public class reqChamgeName : PackBaseCTS
        {
            /// <summary>
            /// A 25-byte buffer. If it is replaced with a shorter array, ToBin pads the gap so the
            /// field still ends at 25 bytes.
            /// </summary>
            public byte[] name = new byte[25];
            public reqChamgeName()
            {
                this.SetHeader(kMSGIDX_REQ_CHANE_NAME);
            }
            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(name, name.Length);
                // Pads by 25 minus the array length: 0 for the default buffer, 15 for a 10-byte
                // array.
                _ba.appendMargin((byte)(25 - name.Length));
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Sends the signature as a field padded out to 91 bytes.
        /// </summary>
        public class reqSignName : PackBaseCTS
        {
            public byte[] sign_name = new byte[91];
            public reqSignName()
            {
                this.SetHeader(kMSGIDX_REQ_SIGN_NAME_SETTINGS);
            }
            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(sign_name, sign_name.Length);
                // Uses the same padding scheme as the name request: a 60-byte array gets 31 bytes
                // of padding to reach 91.
                _ba.appendMargin((byte)(91 - sign_name.Length));
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Chat message request: chat type, receiver, a precomputed length word, horn type, slot
        /// and a fixed block of text.
        /// </summary>
        public class ReqChat : PackBaseCTS
        {
            public ChatType chat_type;
            public uint receiver_idx;
            /// <summary>
            /// Used only to compute the length word in ToBin. The text itself always goes out as
            /// the 61 bytes of chat_txt.
            /// </summary>
            public ushort chat_size;// 聊天数据大小
            public HornType horn_type;
            public ushort slot;

            /// <summary>
            /// Fixed 61-byte text buffer, written whole on every send.
            /// </summary>
            public byte[] chat_txt = new byte[61];

            public ReqChat()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CHAT);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // Precomputes where the message would end if the text were chat_size bytes long.
                // It adds the base length, chat_type (4 bytes), receiver (4), the text, this word
                // (2), horn (1) and slot (2). If the base bytes are 10 long and chat_size is 20,
                // the word is 10 + 33 = 43.
                ushort curr_idx = (ushort)(_ba.Length + 4 + 4 + chat_size + 2 + 1 + 2);

                // The chat type is widened to four bytes, unlike the one-byte enums in the other
                // requests.
                uint _len = (uint)chat_type;
                _ba.Put(_len);

                _len = receiver_idx;
                _ba.Put(_len);

                // The precomputed word sits between the receiver and the horn type.
                _ba.Put(curr_idx);

                _len = (byte)horn_type;
                _ba.Put((byte)_len);

                _ba.Put(slot);

                _ba.Put(chat_txt, 61);

                return _ba.GetData();
            }
        }

        /// <summary>
        /// Has no payload: the band chat list is requested by id alone.
        /// </summary>
        public class ReqCarBandChatList : PackBaseCTS
        {
            public ReqCarBandChatList()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CAR_BAND_CHAT_LIST);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Sends the notice type cast to one byte.
        /// </summary>
        public class ReqNoticeSystem : PackBaseCTS
        {
            public NoticeSystemType type;

            public ReqNoticeSystem()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_NOTICE_SYSTEM);
            }
            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)type);
                return _ba.GetData();
            }
        }

        public class ReqSyncCarInfo : PackBaseCTS
        {
            /// <summary>
            /// Bit mask of player positions, built up by AddPlayer: bit n set means position n was
            /// added.
            /// </summary>
            public ushort player_location_flag;
            public ClientPVPInfo pvp_info = new ClientPVPInfo();

            public ReqSyncCarInfo()// 请求同步车辆信息
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_SYNC_CAR_INFO);
            }

            public void AddPlayer(int PlayerID)
            {
                // ORs in bit PlayerID, so calling it again with the same id changes nothing.
                // AddPlayer(0) and AddPlayer(3) give 1 + 8 = 9. Only ids 0 to 15 fit the 16-bit
                // mask.
                player_location_flag |= (ushort)(1 << PlayerID);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // The pvp_info bytes are written before the mask, even though the mask is declared
                // first.
                _ba.Put(pvp_info.ToBin());
                _ba.Put(player_location_flag);
                return _ba.GetData();
            }
        }

        public class ReqGroupOperator : PackBaseCTS
        {
            public GroupOPType operator_type; 		// 操作类型 
            public PvpModel model_type; 			//激情模式子类型 
            public ulong car_id;    			//搜车为车ID

            public ReqGroupOperator()//请求车队操作
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_GROUP_OPERATOR);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // Both enums are cast to one byte each, ahead of the eight-byte car id.
                byte _byte = (byte)operator_type;
                _ba.Put(_byte);
                _byte = (byte)model_type;
                _ba.Put(_byte);
                _ba.Put(car_id);

                return _ba.GetData();
            }
        }

        /// <summary>
        /// Has no payload: the WebEvent id alone is the ping.
        /// </summary>
        public class ReqPing : PackBaseCTS
        {
            public ReqPing()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_PING);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Two four-byte ids: the character, then the scene object.
        /// </summary>
        public class PvpResLoaded : PackBaseCTS
        {
            public uint char_idx;
            public uint scene_obj_idx;

            public PvpResLoaded()
            {
                this.SetHeader(WebEvent.kMSGIDX_PVP_RES_LOADED);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(char_idx);
                _ba.Put(scene_obj_idx);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Four-byte character id only.
        /// </summary>
        public class ReqCalcPvpResult : PackBaseCTS
        {
            public uint char_idx;

            public ReqCalcPvpResult()
            {
                this.SetHeader(WebEvent.kMSGIDX_CALC_PVP_RESULT);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(char_idx);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Uses the same two-id layout as PvpResLoaded under a different message id.
        /// </summary>
        public class ReqQuitPvp : PackBaseCTS
        {
            public uint char_idx;
            public uint scene_obj_idx;

            public ReqQuitPvp()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_QUIT_PVP);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(char_idx);
                _ba.Put(scene_obj_idx);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Writes an index byte, then the competition type cast to one byte.
        /// </summary>
        public class ReqFriendSpecialData : PackBaseCTS
        {
            public byte idx;
            public CompetitionType data_type;

            public ReqFriendSpecialData()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_FRIEND_SPECIAL_DATA);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(idx);
                _ba.Put((byte)data_type);
                return _ba.GetData();
            }
        }

        public class ReqClassicalItegralReward : PackBaseCTS
        {
            public byte instance_rule_type; 	// 0 经典模式， 1 积分模式

            public ReqClassicalItegralReward()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(instance_rule_type);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Does not override ToBin, so the request sends whatever PackBaseCTS.ToBin produces.
        /// </summary>
        public class ReqCarrerRankChange : PackBaseCTS
        {
            public ReqCarrerRankChange()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CARRER_RANK_CHANGE);
            }
        }

        /// <summary>
        /// Sends the competition type cast to one byte.
        /// </summary>
        public class ReqChallengeRangList : PackBaseCTS
        {
            public CompetitionType competition_type;	// 竞技界面类型

            public ReqChallengeRangList()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CHALLENGE_RANG_LIST);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)competition_type);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Sends the rank type cast to one byte.
        /// </summary>
        public class ReqMadManRankList : PackBaseCTS
        {
            public MadManRankType rank_type;

            public ReqMadManRankList()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_MADMAN_RANK_LIST);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put((byte)rank_type);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// One paint slot: a position byte plus the decal and colour rule ids, 9 bytes.
        /// ReqPaintRaceCar appends it without a header.
        /// </summary>
        public class PaintRaceCarElemInfo
        {
            public byte pos;
            public uint decals_rule_idx; 			// 			 			选择的贴花 0 表示默认，卸下贴花
            public uint color_rule_idx;

            public byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(pos);
                _ba.Put(decals_rule_idx);
                _ba.Put(color_rule_idx);
                return _ba.GetData();
            }
        }

        public class ReqPaintRaceCar : PackBaseCTS
        {
            public ulong carId;

            /// <summary>
            /// Drives the serialization loop. infoList needs at least num entries, and only the
            /// first num are sent.
            /// </summary>
            public ushort num;

            public List<PaintRaceCarElemInfo> infoList = new List<PaintRaceCarElemInfo>();

            public ReqPaintRaceCar()
            {
                this.SetHeader(WebEvent.KMSGIDX_REQ_PAINT_RACE_CAR);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(carId);
                // Three slots give 8 + 2 + 3 × 9 = 37 bytes after the base bytes.
                _ba.Put(num);
                for (int i = 0; i < num; i++)
                {
                    PaintRaceCarElemInfo _info = infoList[i] as PaintRaceCarElemInfo;
                    _ba.Put(_info.ToBin());
                }
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 游客游戏，进入游戏时，存储当前游戏币和身份币
        /// </summary>
        public class ReqSaveMoneyCount : PackBaseCTS
        {
            public byte gold_type; //身份 银两

            public ReqSaveMoneyCount()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_SAVE_MONEY_COUNT);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(gold_type);
                return _ba.GetData();
            }
        }

        public class ReqClientSettings : PackBaseCTS
        {
            /// <summary>
            /// Not created by the constructor, so it must be assigned before ToBin. It supplies the
            /// entire payload.
            /// </summary>
            public CharacterClientSettings bin_client_settings;

            public ReqClientSettings()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CLIENT_SETTINGS);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(bin_client_settings.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 请求激情模式挑战失败后的放弃与重新挑战
        /// </summary>
        public class ReqInsPVPFail : PackBaseCTS
        {
            public byte modle;//模式类型
            public byte level;//选择的级别
            public ushort delay_time;//界面延迟显示时间

            public ReqInsPVPFail()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_INTEGRAL_PVP_FAIL);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                // Writes modle (1 byte), level (1) and delay_time (2).
                _ba.Put(modle);
                _ba.Put(level);
                _ba.Put(delay_time);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Has no payload: the invite is identified by its id alone.
        /// </summary>
        public class ReqInvitePvp : PackBaseCTS
        {
            public ReqInvitePvp()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_INVITE_PVP);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Sends the mode as one byte and the car index as four bytes, whereas ReqGroupOperator
        /// sends an eight-byte car id.
        /// </summary>
        public class ReqPvpAdd : PackBaseCTS
        {
            public PvpModel model_type;
            public uint car_idx;

            public ReqPvpAdd()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_PVP_ADD);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                byte _byte = (byte)model_type;
                _ba.Put(_byte);
                _ba.Put(car_idx);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// Has no payload: the WebEvent id alone asks to leave.
        /// </summary>
        public class ReqPvpQuit : PackBaseCTS
        {
            public ReqPvpQuit()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_PVP_QUIT);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 请求领取新手礼包
        /// </summary>
        public class ReqNewHandAward : PackBaseCTS
        {
            /// <summary>
            /// Has no payload: the claim is identified by its id alone.
            /// </summary>
            public ReqNewHandAward()
            {
                this.SetHeader(WebEvent.kMSGIDX_NEW_HAND_AWARD);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 请求领取车手奖励
        /// </summary>
        public class ReqChaterReward : PackBaseCTS
        {
            /// <summary>
            /// Sent as one byte, unlike ReqLotteryAward's four-byte rule_idx.
            /// </summary>
            public byte rule_idx;

            public ReqChaterReward()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_CHATER_REWARD);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(rule_idx);
                return _ba.GetData();
            }
        }

        /// <summary>
        /// 请求领取抽奖礼包的奖励
        /// </summary>
        public class ReqLotteryAward : PackBaseCTS
        {
            /// <summary>
            /// Four-byte rule index, the only payload.
            /// </summary>
            public uint rule_idx;

            public ReqLotteryAward()
            {
                this.SetHeader(WebEvent.kMSGIDX_REQ_LOTTERY_AWARD);
            }

            public override byte[] ToBin()
            {
                ByteArray _ba = new ByteArray();
                _ba.Put(base.ToBin());
                _ba.Put(rule_idx);
                return _ba.GetData();
            }
        }
    };

}
