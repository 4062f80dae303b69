namespace CyviNia.GamerGift.Communication
{
    /// <summary>
    /// Values are grouped by hundreds: 1xx client, 2xx tool ball, 3xx game, 4xx virtual screen
    /// mouse, 5xx game installation. Keep existing numbers unchanged, because the parts exchange
    /// these commands and must agree on each value.
    /// </summary>
    public enum GamerGiftApplicationCommunicationMessageCommand
    {
        /// <summary>
        /// 启动客户端
        /// </summary>
        ClientLaunch = 100,

        /// <summary>
        /// 关闭小球
        /// </summary>
        CloseToolBall = 101,

        /// <summary>
        /// 小球点击了正常退出
        /// </summary>
        ToolBallNormalExitClick = 200,

        /// <summary>
        /// 小球点击了游戏时最小化
        /// </summary>
        ToolBallGamingMinClick = 201,

        /// <summary>
        /// 小球点击了游戏时退出
        /// </summary>
        ToolBallGamingExitClick = 202,

        /// <summary>
        /// 虚拟鼠标板位置变更
        /// </summary>
        ToolBallVirtualMousepadLocationChanged = 203,

        /// <summary>
        /// 虚拟鼠标板区域变更
        /// </summary>
        ToolBallVirtualMousepadZoneChanged = 204,

        /// <summary>
        /// 虚拟鼠标板灵敏度变更
        /// </summary>
        ToolBallVirtualMouseSensitivityChanged = 205,

        /// <summary>
        /// 关闭虚拟屏幕鼠标
        /// </summary>
        ToolBallCloseVirtualScreenMouse = 206,

        /// <summary>
        /// 游戏启动
        /// </summary>
        GameStarted = 300,

        /// <summary>
        /// 游戏退出
        /// </summary>
        GameExited = 301,

        /// <summary>
        /// 游戏正在加载
        /// </summary>
        GameLoading = 302,

        /// <summary>
        /// 游戏加载完毕
        /// </summary>
        GameLoaded = 303,

        /// <summary>
        /// 隐藏游戏窗口
        /// </summary>
        GameHide = 304,

        /// <summary>
        /// 使游戏窗口恢复显示
        /// </summary>
        GameShow = 305,

        /// <summary>
        /// Esc键被按下
        /// </summary>
        GameEscPressed = 306,

        /// <summary>
        /// 关闭虚拟屏幕鼠标
        /// </summary>
        VirtualScreenMouseExit = 400,

        /// <summary>
        /// A new command takes the next free number in its own hundred block, as 401 does after
        /// 400.
        /// </summary>
        FloatingScreenMouseLoaded = 401,

        YiWanGameInstallFinish = 500,

        YiWanGameInstallFailed = 501,

        RequestInstallingYiWanGame = 502,

        ReportInstallingYiWanGame = 503
    }
}
