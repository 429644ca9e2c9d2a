// Stand-in for the game, not the game: paths, messages, popups and list helpers of its base
// library. Messages and popups print to the console; a popup waits for the host's answer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaleWorlds.Library
{
    /// <summary>The game's folder; the host sets it to the folder it laid out.</summary>
    public static class BasePath
    {
        public static string Name { get; internal set; } = "";
    }

    public class MBReadOnlyList<T> : List<T>
    {
        public MBReadOnlyList() { }

        public MBReadOnlyList(IEnumerable<T> items) : base(items) { }
    }

    public static class LibraryExtensions
    {
        public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();
    }

    public class InformationMessage
    {
        public InformationMessage(string information) { Information = information; }

        public string Information { get; }
    }

    public class InquiryData
    {
        public InquiryData(string titleText, string text, bool isAffirmativeOptionShown, bool isNegativeOptionShown, string affirmativeText, string negativeText, Action affirmativeAction, Action negativeAction, string soundEventPath = "", float expireTime = 0f)
        {
            TitleText = titleText;
            Text = text;
            AffirmativeText = isAffirmativeOptionShown ? affirmativeText : null;
            NegativeText = isNegativeOptionShown ? negativeText : null;
            AffirmativeAction = affirmativeAction;
            NegativeAction = negativeAction;
        }

        internal string TitleText { get; }
        internal string Text { get; }
        internal string AffirmativeText { get; }
        internal string NegativeText { get; }
        internal Action AffirmativeAction { get; }
        internal Action NegativeAction { get; }
    }

    public static class InformationManager
    {
        /// <summary>The popup on screen, until it is answered.</summary>
        internal static InquiryData PendingInquiry { get; private set; }

        public static void DisplayMessage(InformationMessage message) => Console.WriteLine("[message] " + message.Information);

        public static void ShowInquiry(InquiryData data, bool pauseGameActiveState = false, bool prioritize = false)
        {
            PendingInquiry = data;
            Console.WriteLine($"[popup] {data.TitleText}: {data.Text}");
            if (data.AffirmativeText != null) Console.WriteLine("  1. " + data.AffirmativeText);
            if (data.NegativeText != null) Console.WriteLine("  2. " + data.NegativeText);
        }

        /// <summary>Answers the popup with its first (affirmative) or second (negative) button.</summary>
        internal static void AnswerInquiry(bool affirmative)
        {
            InquiryData data = PendingInquiry;
            PendingInquiry = null;
            (affirmative ? data.AffirmativeAction : data.NegativeAction)?.Invoke();
        }

        internal static void Clear() => PendingInquiry = null;
    }
}
