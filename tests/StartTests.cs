/*
 * Checks the first state of a new Game object: 16 child panels with only MainUI active, and the
 * name box that MainUI Begin opens with its localized title, description and two buttons.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsWithMainUIShownAndEveryOtherPanelHidden()
    {
        new Play();
        UnityEngine.Transform root = Game.Instance.transform;
        Assert.Equal(16, root.childCount);
        for (int i = 0; i < root.childCount; i++)
        {
            Assert.Equal(root.GetChild(i).name == "MainUI", root.GetChild(i).gameObject.activeSelf);
        }
    }

    [Fact]
    public void BeginOpensTheNameBox()
    {
        Play play = new Play();
        play.Do("call MainUI Begin");
        Assert.Equal(LgManager.GetLgById(157), play.Text("InputUI/plane/title"));
        Assert.Equal(LgManager.GetLgById(158), play.Text("InputUI/plane/inputNode/des"));
        Assert.Equal("确定", play.Text("InputUI/plane/btnlist/0/Text"));
        Assert.Equal("取消", play.Text("InputUI/plane/btnlist/1/Text"));
    }
}
