using System.IO;
using Xunit;

/// <summary>
/// Главное меню и карта: задачи 1-7 и 14.
/// </summary>
public class MenuTests
{
    [Fact]
    public void startWithoutSaveWritesDefaultSaveAndShowsMainMenu()
    {
        using var session = new C_Session();
        string output = session.f_Do("state", "show SoundOn");
        Assert.Contains("audio: Music1 plays music1", output);
        Assert.Contains("screen=MainMenu", output);
        Assert.Contains("save=b001001l001001s1", output);
        Assert.Contains("SoundOn active=True", output);
        Assert.Equal("gameData=b001001l001001s1", File.ReadAllText(session.prefsPath).Trim());
    }
}
