/*
 * In-game text console: each line entered in the input field is echoed into the log, clr and exit
 * are handled here, and any other first word is raised through ProcessCommand with the remaining
 * words as arguments. The first instance is kept across scene loads and is the one pInstance
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CommandConsole : MonoBehaviour
{
    public delegate void OnProcessCommand(string cmd, string[] args);
    public event OnProcessCommand ProcessCommand;

    private static CommandConsole mInstance;
    [SerializeField]
    GameObject _Panel;
    [SerializeField]
    Text _TextField;
    [SerializeField]
    InputField _InputField;

    /// <summary>
    /// Help lines that other components add for listing; the console itself never reads this list.
    /// </summary>
    public List<string> _RegisteredCommands = new List<string>();

    StringBuilder mStringBuilder = new StringBuilder();

    public static CommandConsole pInstance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        if (null == mInstance)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        _InputField.onEndEdit.AddListener(ParseCommand);
    }

    public void Print(string text)
    {
        mStringBuilder.AppendLine(text);
        _TextField.text = mStringBuilder.ToString();
        _InputField.text = string.Empty;
    }

    public void OnShow()
    {
        _Panel.SetActive(!_Panel.activeSelf);
    }

    void ParseCommand(string input)
    {
        if (input.Length < 1)
        {
            return;
        }

        Print(input);

        // Split() cuts on whitespace, so "power 0.5" becomes cmd "power" and args {"0.5"}.
        string[] args = input.Split();
        if (string.Compare(args[0], "clr", true) == 0)
        {
            _TextField.text = string.Empty;
            mStringBuilder.Remove(0, mStringBuilder.Length);
        }
        else if (string.Compare(args[0], "exit", true) == 0)
        {
            OnShow();
        }
        else
        {
            // A single word yields an empty array, not null, for the handlers.
            string[] newArgs = new string[args.Length - 1];
            Array.Copy(args, 1, newArgs, 0, newArgs.Length);
            Process(args[0], newArgs);
        }
    }

    void Process(string cmd, string[] args)
    {
        if (ProcessCommand != null)
        {
            ProcessCommand(cmd, args);
        }
    }
}
