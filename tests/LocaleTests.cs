/*
 * Checks how LocaleManager loads strings: from resources by language code, from a LocaleContainer
 * in the scene, or from a LangDatabaseCfg object. It also covers its fallbacks for missing keys,
 * its stripping of colour tags, the dictionary file parsers and LocaleTexture. The constructor
 * resets the host and fills resources, which gives the "en" database that several tests load.
 * Database builds a cfg in memory from alternating keys and texts, and Container puts it in the
 * scene under a language code.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocaleTests
{
    public LocaleTests()
    {
        EngineHost.Reset();
        GameScene.FillResources();
    }

    static LangDatabaseCfg Database(params string[] keysAndTexts)
    {
        var cfg = ScriptableObject.CreateInstance<LangDatabaseCfg>();
        cfg._langDB = ScriptableObject.CreateInstance<LangDatabase>();
        // Pairs are read two at a time, and integer division drops an odd trailing key: 5 strings
        // give 2 entries.
        cfg._langDB.stringTable = Enumerable.Range(0, keysAndTexts.Length / 2)
            .Select(i => new LocaleTextEntry { key = keysAndTexts[2 * i], text = keysAndTexts[2 * i + 1] }).ToArray();
        cfg._fontCfg = new FontCfg[0];
        return cfg;
    }

    static GameObject Container(string lang, LangDatabaseCfg cfg)
    {
        var go = new GameObject("Locales");
        go.AddComponent<LocaleContainer>()._locales = new[] { new LocaleContainer.Locale { _lang = lang, _langDatabaseCfg = cfg } };
        return go;
    }

    [Fact]
    public void LoadDatabaseUsesTheResourceOfTheUpperCasedCodeAndSetsItsFonts()
    {
        LocaleManager.LoadDatabase("en");

        Assert.True(LocaleManager.Initialized);
        Assert.Equal("en", LocaleManager.CurrentLang);
        Assert.Equal("OK", LocaleManager.GetString("ok"));
        var font = LocaleManager.CurrentFontCfg.Single();
        // The font swap shows as the reference font's replacement being the configured font.
        Assert.Same(font.fontToUse, font.ReferenceFont.replacement);
    }

    [Fact]
    public void AnEmptyCodeAsksTheJavaBridgeAndGetsEnglish()
    {
        LocaleManager.LoadDatabase("");

        // An empty code is answered by the Java locale query, and the result is stored
        // upper-cased.
        Assert.Equal("EN", LocaleManager.CurrentLang);
        Assert.Contains("java/util/Locale.getDefault()", EngineHost.Log);
    }

    [Fact]
    public void ALocaleContainerInTheSceneIsUsedBeforeResources()
    {
        Container("fr", Database("ok", "D'accord"));

        // "Fr" finds the container's "fr", so the match ignores case.
        LocaleManager.LoadDatabase("Fr");

        Assert.Equal("D'accord", LocaleManager.GetString("ok"));
    }

    [Fact]
    public void AMissingDatabaseIsLoggedAndLookupsGiveTheKey()
    {
        LocaleManager.LoadDatabase("en");

        LocaleManager.LoadDatabase("xx");

        // A failed load after a good one leaves Initialized false, and the earlier strings are no
        // longer returned.
        Assert.False(LocaleManager.Initialized);
        Assert.Contains("Error: lang database xx not found.", EngineHost.Log);
        Assert.Equal("ok", LocaleManager.GetString("ok"));
    }

    [Fact]
    public void GetStringGivesTheKeyForNullOrUnknownAndLaterLoadsOverrideKeepingOlderKeys()
    {
        LocaleManager.LoadDatabase(Database("a", "first a", "b", "first b"));
        // The second load overrides b and keeps a from the first.
        LocaleManager.LoadDatabase(Database("b", "second b"));

        Assert.Equal("first a", LocaleManager.GetString("a"));
        Assert.Equal("second b", LocaleManager.GetString("b"));
        Assert.Equal("unknown", LocaleManager.GetString("unknown"));
        Assert.Null(LocaleManager.GetString(null));
    }

    [Fact]
    public void GetUnformattedStringRemovesEachColourTag()
    {
        LocaleManager.LoadDatabase(Database("tagged", "[#FF0000]Red[-] and [#00FF00]green"));

        // Only the opening [#RRGGBB] tags go; the [-] closers stay.
        Assert.Equal("Red[-] and green", LocaleManager.GetUnformattedString("tagged"));
    }

    [Fact]
    public void ParsersArePickedByExtensionAndReadUntilALineWithoutSeparator()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var txt = Path.Combine(folder, "extra.txt");
        var csv = Path.Combine(folder, "extra.csv");
        // The txt parser stops at "broken", the first line without '=', and logs an error, so late
        // is never read; quotes around a text are removed.
        File.WriteAllLines(txt, new[] { "hello=\"Hello\"", "broken", "late=never" });
        // In csv, the key ends at the first ';' or ',' and the rest of the line is kept as the
        // text, so "one;1;uno" gives 1;uno.
        File.WriteAllLines(csv, new[] { "one;1;uno", "two,2" });

        var fromTxt = DictionaryParserCreator.Create(txt).Parse(txt);
        var fromCsv = DictionaryParserCreator.Create(csv).Parse(csv);

        Assert.IsType<TextDictionaryParser>(DictionaryParserCreator.Create(txt));
        Assert.Equal(new[] { "hello=Hello" }, fromTxt.Select(e => e.key + "=" + e.text));
        // Compares the entry with null written on each side of the operator.
        Assert.True(fromTxt[0] != null && !(null == fromTxt[0]));
        Assert.Contains(EngineHost.Log, l => l.StartsWith("Error: "));
        Assert.Equal(new[] { "one=1;uno", "two=2" }, fromCsv.Select(e => e.key + "=" + e.text));
        // An extension with no parser gives null.
        Assert.Null(DictionaryParserCreator.Create(Path.Combine(folder, "extra.xml")));
        Directory.Delete(folder, true);
    }

    [Theory]
    [InlineData("FR", "fr texture")]
    [InlineData("DE", "en texture")]
    public void LocaleTextureTakesTheCurrentLanguageElseEnglish(string lang, string expected)
    {
        Container(lang, Database());
        LocaleManager.LoadDatabase(lang);

        // DE has no texture, so the English one is used.
        Assert.Equal(expected, TexturedObject(new[] { "FR", "EN" }).name);
    }

    [Fact]
    public void LocaleTextureWithNoMatchSetsNoneAndWarns()
    {
        LocaleManager.LoadDatabase("en");

        Assert.Null(TexturedObject(new[] { "FR" }));
        Assert.Contains("Warning: Missing Texture Locale Cfg!", EngineHost.Log);
    }

    static Texture TexturedObject(string[] langs)
    {
        var go = new GameObject("Sign");
        // The object is inactive while its components are set up, so Unity runs the component's
        // startup only on SetActive(true), after the textures are assigned.
        go.SetActive(false);
        var material = new Material();
        go.AddComponent<Renderer>().sharedMaterial = material;
        go.AddComponent<LocaleTexture>()._localizedTextures = langs
            .Select(l => new LocaleTexture.Textures { _lang = l, _locTexture = new Texture2D { name = l.ToLower() + " texture" } }).ToArray();
        go.SetActive(true);
        return material.mainTexture;
    }
}
