/*
 * Drives the settings page through real HTTP round trips and checks what it shows and what it
 * leaves in conf.ini. All tests in PageTests share one running site from the class fixture, so
 * tests that care what conf.ini holds write or delete it themselves through Site.Ini. Most tests
 * open the page, post changes as a browser would with Page.Post, then read field values, status
 * text and error markers from the returned HTML. NotInstalledTests starts its own site without a
 * config folder and checks the error shown then.
 */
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
        Assert.Equal("2,10,10,25,1000", Row(page, 1));
        // Stored codes come back as names: version 1000 reads "Major Changed", and statuses 0, 1
        // and 2 read Green, Orange and Red.
        Assert.Equal("Major Changed", page.Value("Infected2"));
        Assert.Equal("Green,Orange,Orange,Red,Red", Row(page, 3));
        // A serverName of AUTOSELECT ticks the Autoselect box, and the stored password is not
        // echoed back, so Password reads empty.
        Assert.Equal(new[] { "0", "on", "AUTOSELECT", "admin", "" },
            new[] { "ValSource", "Autoselect", "ServerName", "UserName", "Password" }.Select(page.Value));
    }

    [Fact]
    public async Task WritingSavesValidRulesOnlyAndOpensThemAgain()
    {
        File.Delete(site.ConfigDir + "conf.ini");
        var page = await Choose("Hard");

        page = await page.Post(("WriteB", "Write"));
        Assert.Equal("Saved!", page.Text("Status1"));
        // Hard's versions are stored as 0, 10, 100 and 1000 for Recent, Build Changed, Minor
        // Changed and Major Changed, the names the profile theory below expects.
        var saved = Site.Rules("1 2 2 5 1000", "0 10 10 100 1000", "0 1 1 2 2");
        Assert.Equal(saved.TrimEnd(), site.Ini.TrimEnd());

        // The non-numeric Healthy1 makes the whole write fail, so the Infected1 change posted with
        // it must not reach the file either.
        page = await page.Post(("Healthy1", "x"), ("Infected1", "1"), ("WriteB", "Write"));
        Assert.Equal("Wrong value! The value must be a number! Data not saved!", page.Text("Status1"));
        Assert.Equal(saved.TrimEnd(), site.Ini.TrimEnd());

        // A fresh GET reads conf.ini again, so the profile and values shown come from disk rather
        // than from the last postback.
        page = await Page.Open(site.Url);
        Assert.Equal("Hard", page.Value("ProfileL1"));
        Assert.Equal("1000 Major Changed Red", $"{page.Value("Infected1")} {page.Value("Infected2")} {page.Value("Infected3")}");
    }

    [Theory]
    [InlineData("Default", "1,2,2,5,1000", "Major Changed,Major Changed,Major Changed,Major Changed,Major Changed", "Green,Orange,Orange,Red,Red")]
    [InlineData("Hard", "1,2,2,5,1000", "Recent,Build Changed,Build Changed,Minor Changed,Major Changed", "Green,Orange,Orange,Red,Red")]
    [InlineData("Soft", "2,10,10,25,1000", "Major Changed,Major Changed,Major Changed,Major Changed,Major Changed", "Green,Orange,Orange,Red,Red")]
    public async Task ChoosingAProfileFillsAndChecksItsRules(string profile, string databases, string versions, string statuses)
    {
        var page = await Choose(profile);

        // Default and Hard share their databases row and differ only in versions; Soft has its own
        // databases row.
        Assert.Equal(new[] { databases, versions, statuses }, new[] { 1, 2, 3 }.Select(row => Row(page, row)));
        Assert.Equal("OK!", page.Text("Status1"));
    }

    [Fact]
    public async Task CheckAcceptsValidRulesAndNamesTheirProfile()
    {
        // 2000 keeps the rules valid but matches no preset, so the profile reads "Own".
        var page = await (await Choose("Hard")).Post(("Infected1", "2000"), ("CheckB1", "Check"));

        Assert.Equal("OK!", page.Text("Status1"));
        Assert.Equal("Own", page.Value("ProfileL1"));
    }

    [Theory]
    [InlineData("Healthy1", "x", "Wrong value! The value must be a number!", "HL1")]
    [InlineData("Quarantine1", "", "Wrong value! The value must be a number!", "QL1")]
    [InlineData("Healthy1", "3", "Wrong value! The value must be less than the following number in the column of the status order!", "HL1")]
    [InlineData("Transition1", "1", "Wrong value! The value must be greater than number entered in the preceding column of the status order!", "TL1")]
    [InlineData("Quarantine1", "1", "Wrong value! The value must be greater than number entered in the preceding column of the status order!", "QL1")]
    [InlineData("Transition2", "Major Changed", "Please enter correct values in the \"Software version\" row.", null)]
    [InlineData("Healthy3", "Red", "Please enter correct values in the \"Protection status\" row.", null)]
    public async Task CheckNamesTheBrokenRule(string field, string value, string message, string? marker)
    {
        // Each case breaks one rule of Hard's databases row 1 2 2 5 1000: Healthy1 = 3 exceeds
        // Checkup1 = 2, Transition1 = 1 falls below Checkup1 = 2, and Quarantine1 = 1 falls below
        // Transition1 = 2.
        var page = await (await Choose("Hard")).Post((field, value), ("CheckB1", "Check"));

        Assert.StartsWith(message, page.Text("Status1"));
        // Only a databases-row error marks a column: the broken column's marker id appears in the
        // HTML alone, and version or status row errors show no marker.
        Assert.Equal(marker == null ? new string[0] : new[] { marker },
            new[] { "HL1", "CL1", "TL1", "QL1", "IL1" }.Where(page.Shows));
    }

    [Fact]
    public async Task ReadShowsTheRulesOnDiskTheirProfileAndCheck()
    {
        // The page is opened before conf.ini changes, so it is the Read button, not the GET, that
        // picks up the new rules.
        var page = await Page.Open(site.Url);
        site.Ini = Site.Rules("1 2 2 5 1000", "1000 1000 1000 1000 1000", "0 1 1 2 2");

        page = await page.Post(("ReadB", "Read"));

        Assert.Equal("1,2,2,5,1000", Row(page, 1));
        // Databases 1 2 2 5 1000 with every version 1000 matches the Default preset of the theory
        // rows above.
        Assert.Equal("Default", page.Value("ProfileL1"));
        Assert.Equal("OK!", page.Text("Status1"));
    }

    [Fact]
    public async Task ValueSourceAndAutoselectEnableTheirFields()
    {
        // The first two are version-row fields and the rest are settings fields; ValSource 0 swaps
        // which group is enabled.
        string[] fields = { "Healthy2", "Infected2", "Autoselect", "UserName", "Password", "ServerName" };
        site.Ini = "[settings]\ngetFromAV=10\n";
        var page = await Page.Open(site.Url);
        Assert.Equal(new[] { true, true, false, false, false, false }, fields.Select(page.Enabled));

        // Setting __EVENTTARGET makes the post act as the control's automatic postback rather than
        // a button press.
        page = await page.Post(("__EVENTTARGET", "ValSource"), ("ValSource", "0"));
        Assert.Equal(new[] { false, false, true, true, true, true }, fields.Select(page.Enabled));

        page = await page.Post(("__EVENTTARGET", "Autoselect"), ("Autoselect", "on"));
        Assert.Equal(new[] { false, false, true, true, true, false }, fields.Select(page.Enabled));
    }

    [Theory]
    [InlineData(null, "av1")]
    [InlineData("on", "AUTOSELECT")]
    public async Task WritingSettingsSavesThemToTheSettingsSection(string? autoselect, string serverName)
    {
        File.Delete(site.ConfigDir + "conf.ini");
        // Switching ValSource to 0 first enables the settings fields, which Page.Post would
        // otherwise skip as disabled.
        var page = await (await Page.Open(site.Url)).Post(("__EVENTTARGET", "ValSource"), ("ValSource", "0"));

        var saved = $"[settings]\ngetFromAV=0\nserverName={serverName}\naccessName=bob\naccessPwd=p&w";
        // A null Autoselect drops the box from the form as an unchecked box would be; with it on,
        // AUTOSELECT is stored in place of the typed server name.
        page = await page.Post(("Autoselect", autoselect), ("ServerName", "av1"), ("UserName", "bob"), ("Password", "p&w"), ("configWrite", "Write"));
        Assert.Equal(saved, site.Ini.Trim());

        await page.Post(("configWrite", "Write")); // a password left blank stays as it is
        Assert.Equal(saved, site.Ini.Trim());
    }

    [Fact]
    public async Task ReadingSettingsShowsTheSettingsOnDisk()
    {
        var page = await Page.Open(site.Url);
        site.Ini = "[settings]\ngetFromAV=0\nserverName=av2\naccessName=carol\naccessPwd=pw2\n";

        page = await page.Post(("configRead", "Read"));

        Assert.Equal(new[] { "0", null, "av2", "carol", "" },
            new[] { "ValSource", "Autoselect", "ServerName", "UserName", "Password" }.Select(page.Value));
    }

    /// <summary>
    /// Joins a rules row's five columns, each field named by column plus row number; row 1 of Hard
    /// gives "1,2,2,5,1000".
    /// </summary>
    static string Row(Page page, int row) =>
        string.Join(",", new[] { "Healthy", "Checkup", "Transition", "Quarantine", "Infected" }.Select(c => page.Value(c + row)));

    /// <summary>
    /// Opens a fresh page and posts the profile list as its own postback, which fills all three
    /// rule rows.
    /// </summary>
    async Task<Page> Choose(string profile) =>
        await (await Page.Open(site.Url)).Post(("__EVENTTARGET", "ProfileL1"), ("ProfileL1", profile));
}

public class NotInstalledTests
{
    [Fact]
    public async Task OpeningSaysThePluginIsNotInstalled()
    {
        // The using declaration stops this site's server and deletes its folder when the test
        // ends.
        using var site = new Site(installed: false);

        var page = await Page.Open(site.Url);

        Assert.StartsWith("ERROR! SOLVEREN Plugin for Cisco NAC is not correctly installed!", page.Text("Status1"));
    }
}
