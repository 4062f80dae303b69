namespace CyviNia.GamerGift.Communication
{
    /// <summary>
    /// Codes are grouped by hundreds: 100 launch, 200 floating ball, 300 game, 400 virtual mouse,
    /// 500 install. Members without a value take the previous value plus one, so CloseToolBall is
    /// 101 and GameEscPressed is 306. Inserting or reordering members shifts the later codes in
    /// that block, so add new members at the block's end. A block that grew past 100 members would
    /// reuse the next block's codes, since C# allows duplicate enum values.
    /// </summary>
    public enum GamerGiftApplicationCommunicationMessageCommand
    {
        /// <summary>
        /// 启动程序完成
        /// </summary>
        ClientLaunch = 100,
        /// <summary>
        /// 关闭小球
        /// </summary>
        CloseToolBall,

        #region 小球事件
        /// <summary>
        /// 小球正常模式下点击退出按钮
        /// </summary>
        ToolBallNormalExitClick = 200,
        /// <summary>
        /// 小球游戏最小化按钮点击
        /// </summary>
        ToolBallGamingMinClick,
        /// <summary>
        /// 小球游戏模式下点击退出按钮
        /// </summary>
        ToolBallGamingExitClick,

        /// <summary>
        /// 小球虚拟板区域位置发生了变化
        /// </summary>
        ToolBallVirtualMousepadLocationChanged,

        /// <summary>
        /// 小球虚拟板区域发生了变化
        /// </summary>
        ToolBallVirtualMousepadZoneChanged,

        /// <summary>
        /// 小球虚拟板灵敏度发生了变化
        /// </summary>
        ToolBallVirtualMouseSensitivityChanged,

        /// <summary>
        /// 关闭虚拟屏幕鼠标
        /// </summary>
        ToolBallCloseVirtualScreenMouse,
        #endregion

        #region 游戏事件
        /// <summary>
        /// 游戏启动完成
        /// </summary>
        GameStarted = 300,
        
        /// <summary>
        /// 游戏退出
        /// </summary>
        GameExited,
        
        /// <summary>
        /// 游戏资源加载中
        /// </summary>
        GameLoading,
        
        /// <summary>
        /// 游戏资源加载完毕
        /// </summary>
        GameLoaded,

        /// <summary>
        /// 切换到非游戏模式
        /// </summary>
        GameHide,

        /// <summary>
        /// 切换到游戏模式
        /// </summary>
        GameShow,

        /// <summary>
        /// 游戏中ESC建按下事件
        /// </summary>
        GameEscPressed,
        #endregion

        #region 虚拟鼠标事件
        /// <summary>
        /// 虚拟屏幕板退出
        /// </summary>
        VirtualScreenMouseExit = 400,
        
        /// <summary>
        /// 浮动鼠标加载完毕
        /// </summary>
        FloatingScreenMouseLoaded,
        #endregion

        #region 安装一玩相关
        /// <summary>
        /// 安装一玩游戏完成
        /// </summary>
        YiWanGameInstallFinish = 500,
        
        /// <summary>
        /// 安装一玩游戏失败
        /// </summary>
        YiWanGameInstallFailed,
        
        /// <summary>
        /// 向后台请求正在安装中的一玩游戏
        /// </summary>
        RequestInstallingYiWanGame,
        
        /// <summary>
        /// 向后台报告安装中的一玩游戏
        /// </summary>
        ReportInstallingYiWanGame,
        #endregion
    }
}
