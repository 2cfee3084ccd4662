/// <summary>
/// Turns a numeric login result code into translated text for display, passing a fixed Chinese key
/// to LanguageXml.GetLanguage for codes 1 to 44 and an unknown-error key for anything else.
/// </summary>
public class LoginError {
    public static string GetErrorMessage(uint code)
    {
        switch (code)
        {
            // Codes 1 to 4 cover a version mismatch, an unimplemented UUID login, a database
            // failure and a wrong account or password.
            case 1:
                return LanguageXml.GetLanguage("版本错误！");
            case 2:
                return LanguageXml.GetLanguage("UUID登陆方式没有实现！");
            case 3:
                return LanguageXml.GetLanguage("数据库出错！");
            case 4:
                return LanguageXml.GetLanguage("帐号密码错误！");
            // Not every code is a failure: 5 reports a successful password change and 11 a
            // successful registration, so callers get text for those as well.
            case 5:
                return LanguageXml.GetLanguage("修改密码成功！");
            case 6:
                return LanguageXml.GetLanguage("ID正在被使用中！");
            case 7:
                return LanguageXml.GetLanguage("ID被封！");
            case 8:
                return LanguageXml.GetLanguage("服务器暂未开放！");
            case 9:
                return LanguageXml.GetLanguage("当前服务器拥挤，请选择其他服务器！");
            case 10:
                return LanguageXml.GetLanguage("账号已经存在！");
            case 11:
                return LanguageXml.GetLanguage("注册账号成功！");
            case 12:
                return LanguageXml.GetLanguage("角色名称重复！");
            case 13:
                return LanguageXml.GetLanguage("用户档案不存在！");
            case 14:
                return LanguageXml.GetLanguage("用户名重复！");
            case 15:
                return LanguageXml.GetLanguage("连接超时！");
            case 16:
                return LanguageXml.GetLanguage("计费失败！");
            case 17:
                return LanguageXml.GetLanguage("图形验证码输入错误！");
            case 18:
                return LanguageXml.GetLanguage("帐号被锁定！");
            case 19:
                return LanguageXml.GetLanguage("帐号待激活！");
            case 20:
                return LanguageXml.GetLanguage("新账号不允许登入旧的游戏区！");
            case 21:
                return LanguageXml.GetLanguage("登录UUID错误！");
            case 22:
                return LanguageXml.GetLanguage("角色已登录战区,不允许创建角色！");
            case 23:
                return LanguageXml.GetLanguage("跨区登陆验证失败！");
            // Codes 24 to 27 concern the matrix card check: a wrong card password, a prompt to
            // enter it, a locked card and lost contact with its verification server.
            case 24:
                return LanguageXml.GetLanguage("登录矩阵卡密码错误！");
            case 25:
                return LanguageXml.GetLanguage("提示玩家需要输入矩阵卡密码！");
            case 26:
                return LanguageXml.GetLanguage("提示玩家矩阵卡被锁（六个小时后解锁）！");
            case 27:
                return LanguageXml.GetLanguage("与矩阵卡验证服务器失去连接,无法进行矩阵卡验证！");
            case 28:
                return LanguageXml.GetLanguage("旧帐号不允许登陆新区！");
            case 29:
                return LanguageXml.GetLanguage("图形验证连续错误,角色被锁定！");
            // Codes 30 and 31 cover the security password and its server connection.
            case 30:
                return LanguageXml.GetLanguage("密保密码错误！");
            case 31:
                return LanguageXml.GetLanguage("与密保服务器失去连接！");
            case 32:
                return LanguageXml.GetLanguage("游戏区忙，游戏用错误码！");
            case 33:
                return LanguageXml.GetLanguage("角色被封，游戏用错误码！");
            case 34:
                return LanguageXml.GetLanguage("图形码连续输入错误，游戏用错误码！");
            // Code 35 means routine maintenance; its text names LOGIN_RETURN_GATEWAYNOTAVAILABLE
            // as the code for the non-routine case.
            case 35:
                return LanguageXml.GetLanguage("游戏区正常维护中，原来的错误码LOGIN_RETURN_GATEWAYNOTAVAILABLE表示非正常维护！");
            // Codes 36 and 37 concern QR code login, the second asking the player to use account
            // and password instead.
            case 36:
                return LanguageXml.GetLanguage("获取二维码失败！");
            case 37:
                return LanguageXml.GetLanguage("二维码服务不可用,请输入帐号密码登陆！");
            case 38:
                return LanguageXml.GetLanguage("已断开连接，请重新连接！");
            // Codes 38 and 40 return the same reconnect message.
            case 39:
                return LanguageXml.GetLanguage("TOKEN验证太快！");
            case 40:
                return LanguageXml.GetLanguage("已断开连接，请重新连接！");
            // Code 41 tells the client to show the message that follows.
            case 41:
                return LanguageXml.GetLanguage("显示后面的错误消息！");
            case 42:
                return LanguageXml.GetLanguage("已经登录！");
            case 43:
                return LanguageXml.GetLanguage("角色名称不可用！");
            case 44:
                return LanguageXml.GetLanguage("登录类型错误！");
        }

        // Also reached for 0 and for every code above 44.
        return LanguageXml.GetLanguage("未知错误！");
    }
}
