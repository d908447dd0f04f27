// Stands in for I2 Localization's runtime (I2.Loc): LocalizationManager, LanguageSource and the Localize component, fed by the game's I2Languages.csv.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using TMPro;

namespace I2.Loc
{
  public static class LocalizationManager
  {
    public delegate void OnLocalizeCallback();
    public static event OnLocalizeCallback OnLocalizeEvent;

    public const string TermsFile = "I2Languages.csv";
    const string PrefsKey = "I2 Language";
    static LanguageSource mSource;

    /// <summary>The source read from the terms file next to the program (read again if its holder was destroyed).</summary>
    public static LanguageSource Source
    {
      get
      {
        if (mSource == null)
        {
          var source = Host.Prefab("I2Languages").AddComponent<LanguageSource>();
          string path = Path.Combine(AppContext.BaseDirectory, TermsFile);
          if (File.Exists(path)) source.Import_CSV(File.ReadAllText(path, Encoding.UTF8));
          else Debug.Log("I2 Localization: terms file not found: " + path);
          mSource = source;
        }
        return mSource;
      }
    }

    /// <summary>Get: the saved language if known, else the first one. Set: a known language is saved; OnLocalizeEvent is raised when it changes.</summary>
    public static string CurrentLanguage
    {
      get
      {
        string saved = GetSupportedLanguage(PlayerPrefs.GetString(PrefsKey, ""));
        if (saved != null) return saved;
        return Source.mLanguages.Count > 0 ? Source.mLanguages[0] : "";
      }
      set
      {
        string language = GetSupportedLanguage(value);
        if (language == null) return;
        bool changed = language != CurrentLanguage;
        PlayerPrefs.SetString(PrefsKey, language);
        PlayerPrefs.Save();
        if (changed && OnLocalizeEvent != null) OnLocalizeEvent();
      }
    }

    public static bool HasLanguage(string name, bool AllowDiscartingRegion = true, bool SkipDisabled = true)
    {
      return GetLanguageIndex(name, AllowDiscartingRegion) >= 0;
    }

    /// <summary>The source's name for a language: exact match first, then ignoring case, then (optionally) without the region part.</summary>
    public static string GetSupportedLanguage(string name)
    {
      int i = GetLanguageIndex(name, true);
      return i < 0 ? null : Source.mLanguages[i];
    }

    static int GetLanguageIndex(string name, bool allowDiscardingRegion)
    {
      if (string.IsNullOrEmpty(name)) return -1;
      List<string> all = Source.mLanguages;
      int i = all.IndexOf(name);
      if (i < 0) i = all.FindIndex(l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase));
      if (i < 0 && allowDiscardingRegion)
        i = all.FindIndex(l => string.Equals(WithoutRegion(l), WithoutRegion(name), StringComparison.OrdinalIgnoreCase));
      return i;
    }

    static string WithoutRegion(string language)
    {
      int cut = language.IndexOfAny(new[] { '(', '[' });
      return (cut < 0 ? language : language.Substring(0, cut)).Trim();
    }

    public static List<string> GetAllLanguages(bool SkipDisabled = true)
    {
      return new List<string>(Source.mLanguages);
    }

    public static string GetTermTranslation(string Term)
    {
      return GetTermTranslation(Term, false, 0);
    }

    /// <summary>The term in the current language; a missing term or an empty translation gives the key back.</summary>
    public static string GetTermTranslation(string Term, bool FixForRTL, int maxLineLengthForRTL)
    {
      string translation = Source.GetTranslation(Term, CurrentLanguage);
      return string.IsNullOrEmpty(translation) ? Term : translation;
    }

    /// <summary>For tests: forgets the loaded terms and every OnLocalizeEvent subscriber (the language lives in PlayerPrefs).</summary>
    public static void Reset()
    {
      mSource = null;
      OnLocalizeEvent = null;
    }
  }

  /// <summary>Holds what was read from the terms file: the language names and each term's translations.</summary>
  public class LanguageSource : MonoBehaviour
  {
    public List<string> mLanguages = new List<string>();
    public Dictionary<string, string[]> mTerms = new Dictionary<string, string[]>();

    /// <summary>Reads a CSV whose header is Key,&lt;language&gt;,... (fields may be quoted, "" inside quotes is a quote).</summary>
    public void Import_CSV(string csv)
    {
      List<List<string>> rows = ReadCSV(csv);
      mLanguages.Clear();
      mTerms.Clear();
      if (rows.Count == 0) return;
      for (int c = 1; c < rows[0].Count; c++) mLanguages.Add(rows[0][c].Trim());
      for (int r = 1; r < rows.Count; r++)
      {
        List<string> row = rows[r];
        if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
        var translations = new string[mLanguages.Count];
        for (int c = 1; c < row.Count && c <= translations.Length; c++) translations[c - 1] = row[c];
        mTerms[row[0]] = translations;
      }
    }

    /// <summary>The translation of a term in a language, or null if either is unknown.</summary>
    public string GetTranslation(string term, string language)
    {
      string[] translations;
      int i = mLanguages.IndexOf(language);
      if (term == null || i < 0 || !mTerms.TryGetValue(term, out translations)) return null;
      return translations[i];
    }

    static List<List<string>> ReadCSV(string text)
    {
      var rows = new List<List<string>>();
      var row = new List<string>();
      var field = new StringBuilder();
      bool quoted = false, rowStarted = false;
      for (int i = 0; i < text.Length; i++)
      {
        char ch = text[i];
        if (quoted)
        {
          if (ch != '"') field.Append(ch);
          else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
          else quoted = false;
        }
        else if (ch == '"') { quoted = true; rowStarted = true; }
        else if (ch == ',') { row.Add(field.ToString()); field.Clear(); rowStarted = true; }
        else if (ch == '\n' || ch == '\r')
        {
          if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
          if (rowStarted || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
          row = new List<string>(); field.Clear(); rowStarted = false;
        }
        else if (ch != '\uFEFF') { field.Append(ch); rowStarted = true; }
      }
      if (rowStarted || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
      return rows;
    }
  }

  /// <summary>Localizes its object's text from Term on enable and on every localize event.</summary>
  public class Localize : MonoBehaviour
  {
    public string Term;
    public static string MainTranslation;

    void OnEnable()
    {
      LocalizationManager.OnLocalizeEvent += OnLocalize;
      OnLocalize();
    }

    void OnDisable()
    {
      LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }

    public void OnLocalize()
    {
      if (string.IsNullOrEmpty(Term)) return;
      MainTranslation = LocalizationManager.GetTermTranslation(Term);
      gameObject.SendMessage("OnModifyLocalization", SendMessageOptions.DontRequireReceiver);
      TextMeshPro label = GetComponent<TextMeshPro>();
      if (label != null) label.text = MainTranslation;
    }
  }
}
