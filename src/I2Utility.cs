using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CMSUtility;
using Common;
using I2.Loc;

/// <summary>
/// Feeds the game's text into I2 Localization. Once the launch files are downloaded, every term
/// file among them (Txt_*.csv) is read and its terms are added to I2's LocalizationManager; then
/// _I2Initialized is set. A term file holds I2's spreadsheet form: a header row "Key[,Type][,Desc],
/// Language[ [code]],...", then one row per term with its text in each language.
/// </summary>
public class I2Utility : MonoBehaviourSingleton<I2Utility>
{
    /// <summary>True once every term file has been read (a file that could not be read is skipped).</summary>
    public bool _I2Initialized;

    private const string TermFilePrefix = "Txt_";
    private const string TermFileExtension = ".csv";

    private int mPendingFiles;

    void Start()
    {
        if (FileManager.Instance.GetDownloadStatus(FileDownloadCheckPoint.eGameLaunchCheckPoint))
        {
            LoadTermFiles();
        }
        else
        {
            FileManager.Instance.RegisterFileEvents(HandleFileDownloadSuccess);
        }
    }

    void OnDestroy()
    {
        if (FileManager.Instance != null)
        {
            FileManager.Instance.UnRegisterFileEvents(HandleFileDownloadSuccess);
        }
    }

    void HandleFileDownloadSuccess(FileDownloadCheckPoint aCheckPoint)
    {
        if (aCheckPoint == FileDownloadCheckPoint.eGameLaunchCheckPoint)
        {
            FileManager.Instance.UnRegisterFileEvents(HandleFileDownloadSuccess);
            LoadTermFiles();
        }
    }

    /// <summary>
    /// The term's text in the current language; the term itself when I2 holds no text for it (so a
    /// name that is not a term shows as it is).
    /// </summary>
    public string GetTermValue(string aTerm)
    {
        string translation;
        if (!string.IsNullOrEmpty(aTerm) && LocalizationManager.TryGetTermTranslation(aTerm, out translation))
        {
            return translation;
        }
        return aTerm;
    }

    void LoadTermFiles()
    {
        List<string> termFiles = new List<string>();
        List<string> launchFiles;
        if (DownloadManager.Instance != null
            && DownloadManager.Instance.FileNameHolderDic.TryGetValue(FileDownloadCheckPoint.eGameLaunchCheckPoint.ToString(), out launchFiles))
        {
            foreach (string fileName in launchFiles)
            {
                if (fileName.StartsWith(TermFilePrefix, System.StringComparison.Ordinal)
                    && fileName.EndsWith(TermFileExtension, System.StringComparison.Ordinal))
                {
                    termFiles.Add(fileName);
                }
            }
        }

        mPendingFiles = termFiles.Count;
        if (mPendingFiles == 0)
        {
            Debug.LogWarning("I2Utility: no term files are listed.");
            _I2Initialized = true;
            return;
        }
        foreach (string fileName in termFiles)
        {
            StartCoroutine(LoadTermFile(fileName));
        }
    }

    IEnumerator LoadTermFile(string aFileName)
    {
        yield return StartCoroutine(FileManager.Instance.GetFileData(string.Empty, aFileName, false, AddTerms));
        mPendingFiles--;
        if (mPendingFiles == 0)
        {
            _I2Initialized = true;
        }
    }

    /// <summary>
    /// Adds the terms of one CSV file. Columns named Type or Desc are I2's own and carry no text; a
    /// language column may name its code in brackets ("English [en]").
    /// </summary>
    void AddTerms(string aCsvText)
    {
        List<List<string>> rows = ParseCsv(aCsvText);
        if (rows.Count == 0)
        {
            return;
        }
        List<string> header = rows[0];
        string[] languages = new string[header.Count];
        for (int col = 1; col < header.Count; col++)
        {
            string columnName = header[col].Trim();
            if (columnName.Length == 0 || columnName == "Type" || columnName == "Desc")
            {
                continue;
            }
            string code = null;
            int codeStart = columnName.IndexOf('[');
            int codeEnd = columnName.LastIndexOf(']');
            if (codeStart > 0 && codeEnd > codeStart)
            {
                code = columnName.Substring(codeStart + 1, codeEnd - codeStart - 1).Trim();
                columnName = columnName.Substring(0, codeStart).Trim();
            }
            LocalizationManager.AddLanguage(columnName, code);
            languages[col] = columnName;
        }

        for (int row = 1; row < rows.Count; row++)
        {
            List<string> cells = rows[row];
            string term = cells[0].Trim();
            if (term.Length == 0)
            {
                continue;
            }
            for (int col = 1; col < cells.Count && col < languages.Length; col++)
            {
                if (languages[col] != null)
                {
                    LocalizationManager.AddTerm(term, languages[col], cells[col]);
                }
            }
        }
    }

    /// <summary>
    /// Splits CSV text into rows of cells: commas separate cells, a quoted cell may hold commas,
    /// line breaks and doubled quotes.
    /// </summary>
    static List<List<string>> ParseCsv(string aText)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < aText.Length; i++)
        {
            char c = aText[i];
            if (quoted)
            {
                if (c == '"')
                {
                    if (i + 1 < aText.Length && aText[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                row.Add(cell.ToString());
                cell.Length = 0;
            }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < aText.Length && aText[i + 1] == '\n')
                {
                    i++;
                }
                row.Add(cell.ToString());
                cell.Length = 0;
                AddRow(rows, row);
                row = new List<string>();
            }
            else
            {
                cell.Append(c);
            }
        }
        row.Add(cell.ToString());
        AddRow(rows, row);
        return rows;
    }

    static void AddRow(List<List<string>> aRows, List<string> aRow)
    {
        // A blank line is no row.
        if (aRow.Count > 1 || aRow[0].Length > 0)
        {
            aRows.Add(aRow);
        }
    }
}
