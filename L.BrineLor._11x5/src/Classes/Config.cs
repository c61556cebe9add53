namespace L.BrineLor._11x5.Classes {
    /// <summary>
    /// 配置信息
    /// </summary>
	public class Config {
		public Config(){
			// Automatic data lookup is on by default; every other flag defaults to false.
			IsAutoLotteryData = true;
		}
		/// <summary>
		/// 是否自动查询期数
		/// </summary>	
		public bool IsAutoLotteryData { get; set; }
		/// <summary>
		/// 是否自动QQ群发
		/// </summary>
		public bool IsAutoQQSend { get; set; }
		/// <summary>
		/// 最后一次比对的期数
		/// </summary>
		public string LastExcept { get; set; }
		/// <summary>
		/// 是否具有提示声
		/// </summary>
		public bool IsSound { get; set; }
		/// <summary>
		/// 预测工具的版本
		/// </summary>
		public double VerTool { get; set; }
	}

}
