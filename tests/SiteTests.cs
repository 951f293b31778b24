/*
 * End-to-end xUnit tests that drive the running site with HttpClient and seed or read the
 * PostgreSQL database through the psql client. Each browser is built with automatic redirects off,
 * so a redirect is checked through its Location header. A browser keeps its session cookie across
 * calls, because HttpClientHandler uses a cookie container by default. A fresh browser therefore
 * stands for a new visitor, and the same browser stands for one signed-in session.
 */
using System.Diagnostics;
using System.Net;
using Xunit;

// Each job through the site on http://127.0.0.1:8080/; accounts and states go straight into the database,
// as the site has no page for them. Names are made unique, so the tests run on a database in use.
public class SiteTests
{
    /// <summary>
    /// Eight hex characters of a new GUID, shared by all tests in one run; it marks every title and
    /// file name so assertions match only this run's rows.
    /// </summary>
    static readonly string Mark = Guid.NewGuid().ToString("N")[..8];

    static string Sql(string sql)
    {
        // The -t and -A flags drop headers and alignment, so the output is bare values, one row
        // per line, trimmed at the ends.
        var psql = new ProcessStartInfo("psql", ["-h", "localhost", "-U", "sellingpoint", "-tAc", sql, "sellingpoint"]) { RedirectStandardOutput = true };
        psql.Environment["PGPASSWORD"] = "sellingpoint";
        using var p = Process.Start(psql)!;
        // Reading standard output to the end before WaitForExit keeps psql from blocking on a full
        // pipe.
        var output = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        return output;
    }

    static string NewUser(string role)
    {
        // For example, NewUser("Client") gives a name such as "Client" followed by eight hex
        // characters; the password is "pw", the default used by SignIn.
        var name = role + Guid.NewGuid().ToString("N")[..8];
        Sql($"INSERT INTO dbo.\"Users\" (\"Username\", \"Password\", \"Role\") VALUES ('{name}', 'pw', '{role}')");
        return name;
    }

    static string NewAd(string title, string category, int addedOrNot) =>
        Sql($"INSERT INTO dbo.\"Ads\" (\"Title\", \"Category\", \"AddedOrNot\") VALUES ('{title}', '{category}', {addedOrNot}) RETURNING \"AdId\"").Split('\n')[0];

    static HttpClient Browser() => new(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080") };

    static Task<HttpResponseMessage> SignIn(HttpClient browser, string name, string password = "pw") =>
        browser.PostAsync("/Home/SignIn", new FormUrlEncodedContent(new Dictionary<string, string> { ["userName"] = name, ["password"] = password }));

    /// <summary>
    /// A response without a Location header gives an empty string, so comparing it with an expected
    /// path fails instead of throwing.
    /// </summary>
    static string Location(HttpResponseMessage response) => response.Headers.Location?.ToString() ?? "";

    [Fact]
    public async Task HomePageLinksToTheCategoriesAndPostAd()
    {
        var page = await Browser().GetStringAsync("/");
        Assert.Contains("/DisplayAds/MotorBike", page);
        Assert.Contains("/Admin/PostAd/0", page);
    }

    [Fact]
    public async Task SignInChecksThePasswordAndSendsEachUserOn()
    {
        var browser = Browser();
        var user = NewUser("Client");
        // Before sign-in, the ad form redirects to sign-in; this browser's visit is what later
        // makes its sign-in lead to the ad form.
        Assert.Equal("/Home/SignIn", Location(await browser.GetAsync("/Admin/PostAd/0")));
        Assert.Contains("Wrong user name or password", await (await SignIn(browser, user, "wrong")).Content.ReadAsStringAsync());
        Assert.Equal("/Home/SignIn", Location(await browser.GetAsync("/Admin/PostAd/0")));
        // Because this browser visited the ad form first, its sign-in goes there. A fresh browser
        // lands on the root, and an Admin account lands on AdminIndex.
        Assert.Equal("/Admin/PostAd/0", Location(await SignIn(browser, user)));
        Assert.Equal("/", Location(await SignIn(Browser(), user)));
        Assert.Equal("/Admin/AdminIndex", Location(await SignIn(Browser(), NewUser("Admin"))));
    }

    [Fact]
    public async Task LogoutEndsTheSession()
    {
        var browser = Browser();
        await SignIn(browser, NewUser("Client"));
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync("/Admin/PostAd/0")).StatusCode);
        Assert.Equal("/Home/Index", Location(await browser.GetAsync("/Admin/Logout")));
        Assert.Equal("/Home/SignIn", Location(await browser.GetAsync("/Admin/PostAd/0")));
    }

    [Fact]
    public async Task PostedAdIsStoredWithTheUserTodayAndNotApproved()
    {
        var browser = Browser();
        var user = NewUser("Client");
        await SignIn(browser, user);
        // The file part's name carries a folder prefix, but the stored picture checked below is
        // only the mark plus ".png".
        var form = new MultipartFormDataContent { { new StringContent("Pic" + Mark), "Title" }, { new StringContent("Laptop"), "Category" } };
        form.Add(new ByteArrayContent([1, 2, 3]), "file", "photos/" + Mark + ".png");
        Assert.Equal("/Home/SignIn", Location(await Browser().PostAsync("/Poster/PostAdSubmit/0", form)));
        Assert.Contains("/Admin/PostAd/0", await (await browser.PostAsync("/Poster/PostAdSubmit/0", form)).Content.ReadAsStringAsync());
        // Expects the picture name, whether the Date is today, and AddedOrNot, joined by "|", for
        // example "1a2b3c4d.png|true|0"; PostgreSQL renders the boolean as "true" when it is
        // concatenated with text.
        Assert.Equal($"{Mark}.png|true|0",
            Sql($"SELECT a.\"picture\" || '|' || (a.\"Date\"::date = CURRENT_DATE) || '|' || a.\"AddedOrNot\" FROM dbo.\"Ads\" a JOIN dbo.\"Users\" u ON u.\"UserId\" = a.\"UserId\" WHERE a.\"Title\" = 'Pic{Mark}' AND u.\"Username\" = '{user}'"));
        // The upload is expected under src/Files, four directories up from the test binaries, and
        // is deleted once it has been checked.
        var saved = Path.Combine(AppContext.BaseDirectory, "../../../../src/Files", Mark + ".png");
        Assert.True(File.Exists(saved));
        File.Delete(saved);

        form = new MultipartFormDataContent { { new StringContent("NoPic" + Mark), "Title" }, { new StringContent("Car"), "Category" } };
        await browser.PostAsync("/Poster/PostAdSubmit/0", form);
        // A form with no file part still stores exactly one ad.
        Assert.Equal("1", Sql($"SELECT count(*) FROM dbo.\"Ads\" WHERE \"Title\" = 'NoPic{Mark}'"));
    }

    [Fact]
    public async Task AdminIndexListsEveryAdAndTheTrafficGrowsWithEachSignIn()
    {
        var admin = NewUser("Admin");
        var browser = Browser();
        await SignIn(browser, admin);
        var page = await browser.GetStringAsync("/Admin/AdminIndex");
        // Reads the number between "Traffic: " and the next space.
        var traffic = int.Parse(page.Split("Traffic: ")[1].Split(' ')[0]);
        NewAd("Waiting" + Mark, "House", 0);
        // A sign-in from a new browser adds one sign-in row, and the first browser's session then
        // reloads the page. The exact +1 relies on xUnit running the tests of one class one at a
        // time.
        await SignIn(Browser(), admin);
        page = await browser.GetStringAsync("/Admin/AdminIndex");
        Assert.Contains($"Traffic: {traffic + 1} ", page);
        // The lazy pattern spans from the ad's title cell to the first "Not approved" after it, so
        // the status must belong to this row or a later one.
        Assert.Matches($"Waiting{Mark}</td>(.|\n)*?Not approved", page);
    }

    [Fact]
    public async Task ApprovingMovesAnAdIntoItsCategoryAndDeletingRemovesIt()
    {
        var id = NewAd("Pending" + Mark, "Mobile", 0);
        var admin = Browser();
        await SignIn(admin, NewUser("Admin"));
        var client = Browser();
        await SignIn(client, NewUser("Client"));
        Assert.Equal("/Home/SignIn", Location(await Browser().GetAsync("/Admin/AddAd/" + id)));
        // A signed-in Client is sent to sign-in, just like an anonymous visitor, so these actions
        // need the Admin role.
        Assert.Equal("/Home/SignIn", Location(await client.GetAsync("/Admin/deleteAd/" + id)));
        Assert.DoesNotContain("Pending" + Mark, await Browser().GetStringAsync("/DisplayAds/Mobile"));
        Assert.Equal("/Admin/AdminIndex", Location(await admin.GetAsync("/Admin/AddAd/" + id)));
        Assert.Contains("Pending" + Mark, await Browser().GetStringAsync("/DisplayAds/Mobile"));
        await admin.GetAsync("/Admin/deleteAd/" + id);
        Assert.DoesNotContain("Pending" + Mark, await Browser().GetStringAsync("/DisplayAds/Mobile"));
        // A count of 0 shows the row is deleted from the table, not merely hidden from the
        // category page.
        Assert.Equal("0", Sql($"SELECT count(*) FROM dbo.\"Ads\" WHERE \"AdId\" = {id}"));
    }

    [Fact]
    public async Task CategoryPageListsItsApprovedAdsAndTheSearchNarrowsThem()
    {
        NewAd("Alpha" + Mark, "Books", 1);
        NewAd("Beta" + Mark, "Books", 1);
        NewAd("Hidden" + Mark, "Books", 0);
        NewAd("Other" + Mark, "Laptop", 1);
        NewAd("Bike" + Mark, "Motor Bike", 1);
        // An empty searchKey lists every approved ad of the category; the unapproved ad and the ad
        // from another category stay out.
        var books = await Browser().GetStringAsync("/DisplayAds/Books?searchKey=");
        Assert.Contains("Alpha" + Mark, books);
        Assert.Contains("Beta" + Mark, books);
        Assert.DoesNotContain("Hidden" + Mark, books);
        Assert.DoesNotContain("Other" + Mark, books);
        // The upper-cased key still finds the ad, because the IndexOf translation lowercases both
        // sides before STRPOS.
        var found = await Browser().GetStringAsync("/DisplayAds/Books?searchKey=" + ("alpha" + Mark).ToUpper());
        Assert.Contains("Alpha" + Mark, found);
        Assert.DoesNotContain("Beta" + Mark, found);
        // The category stored as "Motor Bike", with a space, is reached through the URL segment
        // MotorBike.
        Assert.Contains("Bike" + Mark, await Browser().GetStringAsync("/DisplayAds/MotorBike"));
    }

    [Fact]
    public async Task GetCitiesAnswersTheCountPlusOneThenTheCities()
    {
        var state = Sql("INSERT INTO dbo.\"States\" (\"StateName\") VALUES ('Punjab') RETURNING \"Id\"").Split('\n')[0];
        Sql($"INSERT INTO dbo.\"Cities\" (\"CityName\", \"StateId\") VALUES ('Lahore', {state}), ('Multan', {state})");
        // With two cities, the first element is the string "3", the count plus one, followed by
        // the city names.
        Assert.Equal("[\"3\",\"Lahore\",\"Multan\"]", await Browser().GetStringAsync("/Admin/GetCities?stateID=" + state));
    }
}
