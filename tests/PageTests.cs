using Xunit;

public class PageTests : IClassFixture<Site>
{
    readonly Site site;

    public PageTests(Site site) { this.site = site; }

    [Fact]
    public async Task OpeningShowsTheRulesAndSettingsOfConfIni()
    {
        site.Ini = Site.Rules("2 10 10 25 1000", "1000 1000 1000 1000 1000", "0 1 1 2 2")
            + "[settings]\ngetFromAV=0\nserverName=AUTOSELECT\naccessName=admin\naccessPwd=secret\n";

        var page = await Page.Open(site.Url);

        Assert.Equal("Soft", page.Value("ProfileL1"));
        Assert.Equal(new[] { "2", "10", "10", "25", "1000" },
            new[] { "Healthy1", "Checkup1", "Transition1", "Quarantine1", "Infected1" }.Select(page.Value));
        Assert.Equal("Major Changed", page.Value("Infected2"));
        Assert.Equal("Orange", page.Value("Checkup3"));
        Assert.Equal("0", page.Value("ValSource"));
        Assert.Equal("on", page.Value("Autoselect"));
        Assert.Equal("AUTOSELECT", page.Value("ServerName"));
        Assert.Equal("admin", page.Value("UserName"));
        Assert.Equal("secret", page.Value("Password"));
    }

    [Fact]
    public async Task WritingSavesValidRulesOnlyAndOpensThemAgain()
    {
        File.Delete(site.ConfigDir + "conf.ini");
        var page = await Choose("Hard");

        page = await page.Post(("WriteB", "Write"));
        Assert.Equal("Saved!", page.Text("Status1"));
        var saved = Site.Rules("1 2 2 5 1000", "0 10 10 100 1000", "0 1 1 2 2");
        Assert.Equal(saved.TrimEnd(), site.Ini.TrimEnd());

        page = await page.Post(("Healthy1", "x"), ("Infected1", "1"), ("WriteB", "Write"));
        Assert.Equal("Wrong value! The value must be a number! Data not saved!", page.Text("Status1"));
        Assert.Equal(saved.TrimEnd(), site.Ini.TrimEnd());

        page = await Page.Open(site.Url);
        Assert.Equal("Hard", page.Value("ProfileL1"));
        Assert.Equal("1000 Major Changed Red", $"{page.Value("Infected1")} {page.Value("Infected2")} {page.Value("Infected3")}");
    }

    async Task<Page> Choose(string profile) =>
        await (await Page.Open(site.Url)).Post(("__EVENTTARGET", "ProfileL1"), ("ProfileL1", profile));
}
