/*
 * Declares native UI helpers: toasts, popups with one to three buttons, and an exit prompt, with
 * On* methods beside the escape, click and quit events.
 */
using System;
namespace CyraTo.Common
{
    public interface ISupport
    {
        event Action<string> DialogEscape;   
        event Action<int, string> DialogClickBut;
        event Action<int> TryQuitApp;  
        void ShowToast(int _showTime, string _message);
        /// <summary>
        /// The overloads add optional second and third button labels.
        /// </summary>
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes);
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo);
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter);
        void ShowAppTryExit(int _language);
        void OnDialogEscape(string _callBackParams);
        /// <summary>
        /// This and OnDialogEscape take the same _callBackParams name as ShowPopups.
        /// </summary>
        void OnDialogClickBut(int _butIndex, string _callBackParams);
        void OnAppTryExit(int _result);
    }
}
