/*
 * Checks core pieces without entering the game: Base64 encoding, binary packets read into records,
 * XML tables loaded through MyXML, and a window shown and closed. The constructor clears the
 * engine world and points persistent data at a new temporary folder, so each test starts with an
 * empty scene and its own files. Packet builds byte arrays in the layout that the packet
 * constructors and BinarySerializer read, and the tests check that fields fill in declaration
 * order.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The framework core: Base64, packets read through BinarySerializer, XML tables read through MyXML,
/// and a small window built from its view.
/// </summary>
public class FrameworkTests
{
    public FrameworkTests()
    {
        EngineHost.ClearWorld();
        // A new temporary folder for each test keeps one test's saved files out of the others.
        EngineHost.SetPersistentDataPath(Directory.CreateTempSubdirectory("framework").FullName);
    }

    [Fact]
    public void Base64EncodesTextAndPads()
    {
        // Three bytes become four characters with no padding. Two bytes need one = and one byte
        // needs two.
        Assert.Equal("TWFu", Base64.encode("Man"));
        Assert.Equal("YWI=", Base64.encode("ab"));
        Assert.Equal("YQ==", Base64.encode("a"));
        Assert.Equal("", Base64.encode(""));
    }

    // Packet writer in the layout BinarySerializer reads: little-endian, strings as an int byte count then UTF-8.
    private class Packet
    {
        /// <summary>
        /// The writer writes into this stream, and Bytes flushes the writer before copying the
        /// stream out.
        /// </summary>
        private MemoryStream stream = new MemoryStream();
        private BinaryWriter writer;

        public Packet()
        {
            writer = new BinaryWriter(stream);
        }

        public Packet Int(int v) { writer.Write(v); return this; }
        public Packet Float(float v) { writer.Write(v); return this; }
        public Packet Byte(byte v) { writer.Write(v); return this; }

        public Packet Str(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            // The prefix is the byte count, not the character count: 欢迎光临 is 4 characters but 12
            // UTF-8 bytes.
            writer.Write(bytes.Length);
            writer.Write(bytes);
            return this;
        }

        public byte[] Bytes() { writer.Flush(); return stream.ToArray(); }
    }

    [Fact]
    public void PacketsFillPropertiesInFieldOrder()
    {
        // PropertiesUpgrade: 54 base values, the skill points, then the NPC text.
        Packet p = new Packet();
        // The 55 ints run from 1 to 55, so each field's value is its position: the 37th field is
        // dwBaseMaxHp and the 55th is dwSkillPoint.
        for (int i = 1; i <= 55; i++)
        {
            p.Int(i);
        }
        PropertiesUpgrade up = new PropertiesUpgrade(p.Str("欢迎光临").Bytes());
        Assert.Equal(1, up.dwBasePhyAtkMin);
        Assert.Equal(37, up.dwBaseMaxHp);
        Assert.Equal(54, up.dwBaseBlockReduce);
        Assert.Equal(55, up.dwSkillPoint);
        Assert.Equal("欢迎光临", up.strNotification);

        // NBattleProperty: 10 ints then 7 floats.
        p = new Packet();
        // The ints run from 100 to 1000 and the floats from 0.5 to 3.5. The first float lands in
        // Battle_PhyPen and the last in Battle_CtPowerValue.
        for (int i = 1; i <= 10; i++)
        {
            p.Int(i * 100);
        }
        for (int i = 1; i <= 7; i++)
        {
            p.Float(i * 0.5f);
        }
        NBattleProperty battle = new NBattleProperty(p.Bytes());
        Assert.Equal(100, battle.Battle_MaxHp);
        Assert.Equal(1000, battle.Battle_TenValue);
        Assert.Equal(0.5f, battle.Battle_PhyPen);
        Assert.Equal(3.5f, battle.Battle_CtPowerValue);

        // A packet one value short is not read as a partly filled record.
        byte[] shortPacket = new byte[16 * 4];
        Assert.ThrowsAny<Exception>(() => new NBattleProperty(shortPacket));

        // LimitStateFlag: one byte per limit state, in ESHAPE_STATE_LIMIT order.
        BinarySerializer ser = new BinarySerializer(new Packet().Byte(1).Byte(0).Byte(0).Byte(2).Byte(0).Bytes());
        LimitStateFlag flag = new LimitStateFlag();
        foreach (ESHAPE_STATE_LIMIT state in Enum.GetValues(typeof(ESHAPE_STATE_LIMIT)))
        {
            flag.SetState(state, ser.ReadByte());
        }
        Assert.True(flag.GetMoveLimit());
        Assert.False(flag.GetAttackLimit());
        Assert.False(flag.GetSkillLimit());
        Assert.True(flag.GetUseitemLimit());
        Assert.False(flag.GetHideLimit());
    }

    [Fact]
    public void XmlTablesReadThroughMyXML()
    {
        // The asset text starts with a byte order mark and an XML declaration, and it still loads.
        VitalitySet vitality = MyXML.LoadXml<VitalitySet>(new TextAsset("VitalitySet", Encoding.UTF8.GetBytes(
            "\uFEFF<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<VitalitySet>" +
            "<Vitality Type=\"1\" StringID=\"130759\" Icon=\"Icon_0137\">" +
            "<List Index=\"1\" ScriptName=\"sign_daily\" ScriptIdx=\"EVTLLST_SIGN\" ScriptParams=\"1\" RewardValue=\"10\" LinkType=\"1\" LinkTarget=\"x\">" +
            "<Reward Index=\"1\" Name=\"Gold\" Count=\"5\" /></List>" +
            "<List Index=\"2\" ScriptIdx=\"EVTLLST_ONLINE\" ScriptParams=\"3600\" /></Vitality></VitalitySet>")));
        Vitality vita = vitality.vitalist[0];
        Assert.Equal("Icon_0137", vita.Icon);
        Assert.Equal(2, vita.list.Count);
        // ScriptIdx names are turned into EVTLLST enum values.
        Assert.Equal(EVTLLST.EVTLLST_SIGN, vita.list[0].activeIdx);
        Assert.Equal(EVTLLST.EVTLLST_ONLINE, vita.list[1].activeIdx);
        Assert.Equal(5, vita.list[0].reward[0].Count);

        AchievementSet achieve = MyXML.LoadData<AchievementSet>(
            "<AchievementSet><Achievement Type=\"1\" StringID=\"11\" stringid=\"22\" Icon=\"137\">" +
            "<Special Index=\"1\" level=\"10\"><Reward Index=\"1\" Name=\"Sword\" /></Special>" +
            "<List Index=\"1\" ScriptIdx=\"ACHIEVEVEMENTTYPE_LEVEL\"><Queue Idx=\"1\" ScriptParams=\"20\" /></List>" +
            "</Achievement></AchievementSet>");
        Achievement achv = achieve.achievement[0];
        Assert.Equal(11, achv.StringID);
        // StringID and stringid are separate attributes, told apart by case, and they fill
        // separate fields.
        Assert.Equal(22, achv.stringid);
        Assert.Equal("Sword", achv.pecial[0].pecialReward[0].Name);
        Assert.Equal(ACHIEVEVEMENTTYPE.ACHIEVEVEMENTTYPE_LEVEL, achv.list[0].achievementType);
        Assert.Equal(20, achv.list[0].queue[0].ScriptParams);

        TitleConfige titles = MyXML.LoadData<TitleConfige>(
            "<Root><title Index=\"3\" prestige=\"500\" IconName=\"Title_3\"><Property name=\"Str\" Value=\"7\" /></title></Root>");
        // The root element is Root here, and the prestige attribute fills Prestige.
        Assert.Equal(500, titles.TitleList[0].Prestige);
        Assert.Equal(7, titles.TitleList[0].Prop[0].Value);

        RoomConfige rooms = MyXML.LoadData<RoomConfige>(
            "<GameCopies><CopyInfo id=\"601\" levellimit=\"20\" roomtype=\"3\"><Times><Time Week=\"1\" Hour=\"20\" Min=\"30\" /></Times>" +
            "<EnterGoodsList><EnterGoods goodsIndex=\"30001\" goodsNum=\"1\" /></EnterGoodsList><DropGoods index=\"20001\" num=\"2\" /></CopyInfo></GameCopies>");
        // Times, EnterGoodsList and DropGoods each fill their own collection on RoomInfo.
        RoomInfo room = rooms.RoomList[0];
        Assert.Equal(601, room.RoomID);
        Assert.Equal(20, room.time.timeinfo[0].Hour);
        Assert.Equal(30001, room.enterList.goodInfo[0].goodIndex);
        Assert.Equal(2, room.GoodsList[0].GoodsNum);
    }

    [Fact]
    public void ShareWindowShowsAndClosesOnATap()
    {
        // Instantiates the UIShare prefab from Resources. Hide then Show puts showWindow into a
        // known state before the check.
        UIShare share = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UIShare"))).GetComponent<UIShare>();
        share.Hide();
        share.Show();
        Assert.True(share.showWindow && share.gameObject.activeSelf);
        PlayerMain.Run("click btn_Close");
        // The btn_Close click leaves both showWindow and activeSelf false.
        Assert.False(share.showWindow || share.gameObject.activeSelf);
    }
}
