/*
 * Supplies the game's menu, tutorial, achievement and share texts in one of two languages, chosen
 * from the device's system language on every call. Each public method checks the private language
 * property against Russian and then English and returns the matching literal; GetAcievement also
 * switches on the achievement value. Nothing is cached, so a change of system language takes
 * effect on the next call without any reset.
 */
using UnityEngine;

public class Locale
{
    /// <summary>
    /// Collapses the system language to one of two values: English and Russian map to themselves,
    /// Belarusian and Ukrainian map to Russian, and every other language falls to English. For
    /// example, German yields English text. Because the getter returns only these two values, each
    /// method below matches one of its two checks.
    /// </summary>
    private static SystemLanguage language
    {
        get
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English: return SystemLanguage.English;
                case SystemLanguage.Russian: return SystemLanguage.Russian;
                case SystemLanguage.Belarusian: return SystemLanguage.Russian;
                case SystemLanguage.Ukrainian: return SystemLanguage.Russian;
            }
            // Reached for any language not listed above, which makes English the default.
            return SystemLanguage.English;
        }
    }

    /// <summary>
    /// Returns the achievement title in the current language. An achievement value with no case in
    /// the matching switch falls through both blocks and returns an empty string, so a new
    /// achievement value needs a case in both switches.
    /// </summary>
    public static string GetAcievement(Acievement acievement)
    {
        if (language == SystemLanguage.Russian)
        {
            switch (acievement)
            {
                case Acievement.PassLevel_1: return "ПРОЙТИ УРОВЕНЬ";
                case Acievement.PassLevel_1_Time: return "ПРОЙТИ УРОВЕНЬ ЗА ВРЕМЯ";
                case Acievement.PassLevel_9: return "ПРОЙТИ ДЕВЯТЬ УРОВНЕЙ";
                case Acievement.PassLevel_9_Time: return "ПРОЙТИ ДЕВЯТЬ УРОВНЕЙ ЗА ВРЕМЯ";
                case Acievement.PassLevel_27: return "ПРОЙТИ ДВАДЦАТЬ СЕМЬ УРОВНЕЙ";
                case Acievement.PassLevel_54: return "ПРОЙТИ ПЯТДЕСЯТ ЧЕТЫРЕ УРОВНЯ";
                case Acievement.PassLevel_ALL: return "ПРОЙТИ ВСЕ УРОВНИ";
                case Acievement.Share_15: return "ПОДЕЛИТЬСЯ РЕЗУЛЬТАТОМ ПЯТНАДЦАТЬ РАЗ";
                case Acievement.PassLevel_HARD: return "ПРОЙТИ ТЯЖЕЛЕЙШИЙ УРОВЕНЬ";
            }
        }

        // Checked separately rather than as an else, so a Russian lookup with no matching case
        // also runs this test, which fails, and then ends at the empty string.
        if (language == SystemLanguage.English)
        {
            switch (acievement)
            {
                case Acievement.PassLevel_1: return "PASS ONE LEVEL";
                case Acievement.PassLevel_1_Time: return "PASS ONE LEVEL IN TIME";
                case Acievement.PassLevel_9: return "PASS NINE LEVELS";
                case Acievement.PassLevel_9_Time: return "PASS NINE LEVELS IN TIME";
                case Acievement.PassLevel_27: return "PASS TWENTY SEVEN LEVELS";
                case Acievement.PassLevel_54: return "PASS FIFTY-FOUR LEVELS";
                case Acievement.PassLevel_ALL: return "PASS ALL LEVELS";
                case Acievement.Share_15: return "SHARE RESULTS FIFTEEN TIMES";
                case Acievement.PassLevel_HARD: return "PASS THE HARDEST LEVEL";
            }
        }
        // Returned only for an achievement with no case in the selected language's switch.
        return string.Empty;
    }

    /// <summary>
    /// Tutorial hint about linking dots into a shape; in this and every getter below, the closing
    /// empty string would be returned only if language were neither value, which its getter does
    /// not allow.
    /// </summary>
    public static string GetTutorConnect()
    {
        if (language == SystemLanguage.Russian)
        {
            return "Соедините точки, чтобы разгадать фигуру.";
        }

        if (language == SystemLanguage.English)
        {
            return "You must connect the dots to make the shape.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Tutorial hint for rotating the shape with a swipe over empty space.
    /// </summary>
    public static string GetTutorRotate()
    {
        if (language == SystemLanguage.Russian)
        {
            return "Проведите пальцем по свободному пространству, чтобы повернуть эту фигуру.";
        }

        if (language == SystemLanguage.English)
        {
            return "Swipe your finger across the free space to rotate this shape.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Tutorial hint for pinch zooming the shape in or out.
    /// </summary>
    public static string GetTutorScale()
    {
        if (language == SystemLanguage.Russian)
        {
            return "Можно отдалить или приблизить фигуру при помощи щипка.";
        }

        if (language == SystemLanguage.English)
        {
            return "You can pinch to zoom in or zoom out the shape.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Tutorial hint that the shape must be finished before the timer runs out.
    /// </summary>
    public static string GetTutorTime()
    {
        if (language == SystemLanguage.Russian)
        {
            return "Вам нужно завершить фигуру, пока не закончилось время.";
        }

        if (language == SystemLanguage.English)
        {
            return "You need to complete the puzzle until you ran out of time.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Tutorial hint that a surface can be bounded by more than four edges.
    /// </summary>
    public static string GetTutorMoreFaces()
    {
        if (language == SystemLanguage.Russian)
        {
            return "У некоторых плоскостей может быть больше четырех граней.";
        }

        if (language == SystemLanguage.English)
        {
            return "Some surfaces may have more than four edges.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Hint shown for running out of lines, pointing to removal of wrong lines by double tap.
    /// </summary>
    public static string GetTutorDelete()
    {
        if (language == SystemLanguage.Russian)
        {
            return "У вас закончились линии, но вы можете удалить ошибочные двойным щелчком.";
        }

        if (language == SystemLanguage.English)
        {
            return "You are out of lines, but you can remove wrong lines with double tap on it.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Tutorial hint that a shape may be hollow.
    /// </summary>
    public static string GetTutorCanBeEmpty()
    {
        if (language == SystemLanguage.Russian)
        {
            return "Некоторые фигуры могут быть полыми внутри.";
        }

        if (language == SystemLanguage.English)
        {
            return "Some shapes may be hollow inside.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Game title text.
    /// </summary>
    public static string TextGameName()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ФОРМЫ";
        }

        if (language == SystemLanguage.English)
        {
            return "SHAPES";
        }

        return string.Empty;
    }

    /// <summary>
    /// Label for the button that offers the full version for sale.
    /// </summary>
    public static string TextUnlockButton()
    {
        if (language == SystemLanguage.Russian)
        {
            return "КУПИТЬ ПОЛНУЮ ВЕРСИЮ";
        }

        if (language == SystemLanguage.English)
        {
            return "BUY FULL VERSION";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the level selection screen.
    /// </summary>
    public static string TextLevelSelector()
    {
        if (language == SystemLanguage.Russian)
        {
            return "УРОВНИ";
        }

        if (language == SystemLanguage.English)
        {
            return "LEVELS";
        }

        return string.Empty;
    }

    /// <summary>
    /// Label for the remaining-lines counter; the text ends in a colon.
    /// </summary>
    public static string TextLinesLeft()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ЛИНИЙ ОСТАЛОСЬ:";
        }

        if (language == SystemLanguage.English)
        {
            return "LINES LEFT:";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the pause screen.
    /// </summary>
    public static string TextPause()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ПАУЗА";
        }

        if (language == SystemLanguage.English)
        {
            return "PAUSE";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the settings screen.
    /// </summary>
    public static string TextSettings()
    {
        if (language == SystemLanguage.Russian)
        {
            return "НАСТРОЙКИ";
        }

        if (language == SystemLanguage.English)
        {
            return "SETTINGS";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the level-complete screen.
    /// </summary>
    public static string TextLevelDone()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ВЕЛИКОЛЕПНО";
        }

        if (language == SystemLanguage.English)
        {
            return "WELL DONE";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the achievements screen, distinct from GetAcievement, which returns the title of
    /// a single achievement.
    /// </summary>
    public static string TextAcievement()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ДОСТИЖЕНИЯ";
        }

        if (language == SystemLanguage.English)
        {
            return "ACHIEVEMENTS";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the full version offer.
    /// </summary>
    public static string TextFullVersion()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ПОЛНАЯ ВЕРСИЯ";
        }

        if (language == SystemLanguage.English)
        {
            return "FULL VERSION";
        }

        return string.Empty;
    }

    /// <summary>
    /// Short purchase button label, separate from the longer TextUnlockButton text.
    /// </summary>
    public static string TextBuyButton()
    {
        if (language == SystemLanguage.Russian)
        {
            return "КУПИТЬ";
        }

        if (language == SystemLanguage.English)
        {
            return "BUY";
        }

        return string.Empty;
    }

    /// <summary>
    /// The embedded newline splits the label into two lines for display, as in TextNoAds and
    /// TextMoreAchievements below.
    /// </summary>
    public static string TextMoreLeves()
    {
        if (language == SystemLanguage.Russian)
        {
            return "БОЛЬШЕ\nУРОВНЕЙ";
        }

        if (language == SystemLanguage.English)
        {
            return "MORE\nLEVELS";
        }

        return string.Empty;
    }

    public static string TextNoAds()
    {
        if (language == SystemLanguage.Russian)
        {
            return "НЕТ\nРЕКЛАМЫ";
        }

        if (language == SystemLanguage.English)
        {
            return "NO\nADS";
        }

        return string.Empty;
    }

    public static string TextMoreAchievements()
    {
        if (language == SystemLanguage.Russian)
        {
            return "БОЛЬШЕ\nДОСТИЖЕНИЙ";
        }

        if (language == SystemLanguage.English)
        {
            return "MORE\nACHIEVEMENTS";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the fail screen.
    /// </summary>
    public static string TextFail()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ПОРАЖЕНИЕ";
        }

        if (language == SystemLanguage.English)
        {
            return "FAIL";
        }

        return string.Empty;
    }

    /// <summary>
    /// Heading for the color theme selection.
    /// </summary>
    public static string TextThemes()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ТЕМЫ";
        }

        if (language == SystemLanguage.English)
        {
            return "THEMES";
        }

        return string.Empty;
    }

    /// <summary>
    /// Label for the continue button.
    /// </summary>
    public static string TextContinue()
    {
        if (language == SystemLanguage.Russian)
        {
            return "ПРОДОЛЖИТЬ";
        }

        if (language == SystemLanguage.English)
        {
            return "CONTINUE";
        }

        return string.Empty;
    }

    /// <summary>
    /// Message text for sharing a solved shape.
    /// </summary>
    public static string ShareText()
    {
        if (language == SystemLanguage.Russian)
        {
            return "Я разгадал эту форму!";
        }

        if (language == SystemLanguage.English)
        {
            return "I've done this shape!";
        }

        return string.Empty;
    }

    /// <summary>
    /// Hint pointing the player to the settings switch that turns off time control.
    /// </summary>
    public static string DisableTimeSensitivity()
    {
        if (language == SystemLanguage.Russian)
        {
            return "Вы можете отключить контроль времени в меню настроек.";
        }

        if (language == SystemLanguage.English)
        {
            return "You can disable time control in settings menu.";
        }

        return string.Empty;
    }
}
