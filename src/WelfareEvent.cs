	/// <summary>
	/// An event with a type string and an optional payload that can be read through Data but not
	/// replaced after construction. The constants name the WelfareProxy notifications that
	/// WelfarePanel listens for. RESP_TOTAL_SIGN_REW holds "REP_TOTAL_SIGN_REW", so listeners
	/// should match on the constant.
	/// </summary>
	public class WelfareEvent : BaseEvent
    {
		public const string DAIFY_SIGN_INFO = "DAIFY_SIGN_INFO";
		public const string LEVEL_GIFT_INFO = "LEVEL_GIFT_INFO";
		public const string FIGHT_GIFT_INFO = "FIGHT_GIFT_INFO";
		public const string RES_RECONVERY_INFO = "RES_RECONVERY_INFO";
		public const string ACK_TAO_CAN_CARD_INFO = "ACK_TAO_CAN_CARD_INFO";
		public const string ACK_TAO_CAN_CARD_REWARD = "ACK_TAO_CAN_CARD_REWARD";

		public const string RESP_DAIFY_SIGN_INFO = "RESP_DAIFY_SIGN_INFO";
		public const string RESP_TOTAL_SIGN_REW = "REP_TOTAL_SIGN_REW";
		public const string RESP_UNSIGN_VIP_REW = "RESP_UNSIGN_VIP_REW";

		private object data;
		public WelfareEvent(string type, object data = null) : base(type)
        {
			this.data = data;
        }

		public object Data
        {
			get
            {
				return data;
            }
        }
    }
