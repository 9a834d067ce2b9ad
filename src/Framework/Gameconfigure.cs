using System.Xml.Serialization;

/// <summary>
/// The game config, StreamingAssets/GameConfigure.xml: client version, update server, login and game
/// server addresses, and the switches that turn features off.
/// </summary>
[XmlRoot("Gameconfigure")]
public class Gameconfigure
{
    [XmlElement("Ver")]
    public VerInfo Ver = new VerInfo();

    [XmlElement("RUrl")]
    public UrlInfo RUrl = new UrlInfo();

    [XmlElement("LoginServer")]
    public ServerInfo LoginServer = new ServerInfo();

    [XmlElement("GameServer")]
    public ServerInfo GameServer = new ServerInfo();

    [XmlElement("gameShowInfo")]
    public ShowInfo gameShowInfo = new ShowInfo();

    public class VerInfo
    {
        [XmlAttribute("Number")]
        public string Number;
    }

    /// <summary>
    /// Base URL of the update server, ending with '/'.
    /// </summary>
    public class UrlInfo
    {
        [XmlAttribute("Url")]
        public string Url;
    }

    public class ServerInfo
    {
        [XmlAttribute("Ip")]
        public string Ip;

        [XmlAttribute("Port")]
        public int Port;
    }

    /// <summary>
    /// Feature switches: true turns the feature off, except KEYOff, which UIExercise reads the other
    /// way (true shows the gift-code tab).
    /// </summary>
    public class ShowInfo
    {
        [XmlAttribute("UpdateOff")]
        public bool UpdateOff;          // 资源更新

        [XmlAttribute("LoginTipOff")]
        public bool LoginTipOff;        // 登录提示

        [XmlAttribute("ChargeFirstOff")]
        public bool ChargeFirstOff;     // 首充

        [XmlAttribute("RewardOnlineOff")]
        public bool RewardOnlineOff;    // 在线奖励

        [XmlAttribute("DrawOff")]
        public bool DrawOff;            // 抽奖

        [XmlAttribute("KEYOff")]
        public bool KEYOff;             // 兑换码页签
    }
}
