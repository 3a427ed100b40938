using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightScreenTests
{
    [Fact]
    public void Draft()
    {
        Harness.Boot(gamepad: GamepadType.PC);
        GameMgr.gameModel = GameModel.P1vsPC;
        GameMgr.p1Name = "Girl"; GameMgr.pc1Name = "Lad";
        UI_wait1.ShowOrHide(true);
        Harness.Run(1.2f);
        var s = Harness.Screen<UI_wait1>("UI_wait1").transform;
        Assert.Equal("绘梨衣", s.Find("Img_AvatarL/Text_NameL").GetComponent<Text>().text);
        Assert.Equal(678f, s.Find("Img_AvatarL").position.x, 1);
        Assert.True(s.Find("GoOn").gameObject.activeSelf);
        UI_Fight.ShowOrHide(true);
        UI_Resultdan.ShowOrHide(true);
        Harness.Run(0.5f);
        System.IO.File.WriteAllLines("/tmp/fs_log.txt", Harness.Log);
    }
}
