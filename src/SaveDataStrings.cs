using UnityEngine;

/// <summary>
/// セーブデータで使う事になるキー名を纏めたクラス.
/// </summary>
public class SaveDataStrings {

    //バージョン確認.
    public const string verName = "ver";

    //初期化確認.
    public const string Initialized = "Initialized";

    //リリースバージョン確認.
    public const string ReleaseVersion = "RV";

    //初起動済みか?
    public const string FinishFirstBoot = "FFB";

    //BGMのデフォルト音量のセーブキー.
    public const string BGMVoluemString = "BGMVolume";

    //SEのデフォルト音量のセーブキー.
    public const string SEVolumeString = "SEVolume";

    //スロット使用フラグ接頭辞
    private const string SlotUsePrefixName = "SU";

    //最後に起動したミステリーのセーブキー.
    private const string SelectMysteryIDString = "LastSelectMystery";

    //日付の年のセーブキー.
    private const string SaveYearString = "Year";

    //日付の月のセーブキー.
    private const string SaveMonthString = "Month";

    //日付の日のセーブキー.
    private const string SaveDayString = "Day";

    //日付の時のセーブキー.
    private const string SaveHourString = "Hour";

    //日付の分のセーブキー.
    private const string SaveMinuteString = "Minute";

    //セーブ時のプレイ時間の時間.
    private const string SavePlayHourString = "PHour";

    //セーブ時のプレイ時間の分のセーブキー.
    private const string SavePlayMinuteString = "PMinute";

    //セーブ時のプレイ時間の秒のセーブキー.
    private const string SavePlaySecondString = "PSecond";

    /// <summary>
    /// フラグ用の接頭辞.
    /// </summary>
    public const string FlagPrefixName = "F";

    /// <summary>
    /// ミステリーデータ用の接頭辞.
    /// </summary>
    public const string MysteryDataPrefixName = "MD";

    /// <summary>
    /// 考察博士のデータ用の接頭辞 1st
    /// </summary>
    public const string Evaluation1MysteryDataPrefixName = "EMD1";

    /// <summary>
    /// 考察博士のデータ用の接頭辞
    /// </summary>
    public const string Evaluation2MysteryDataPrefixName = "EMD2";


    /// <summary>
    /// 解答確認用の接頭辞.
    /// </summary>
    public const string AnsFlagPrefixName = "AF";

    /// <summary>
    /// マーカーデータ用接頭辞.
    /// </summary>
    public const string MarkerParamIDPrefixName = "MPID";

    /// <summary>
    /// マーカーデータ用接頭辞.
    /// </summary>
    public const string LastMarkerParamIDPrefixName = "LMPID";

    /// <summary>
    /// マーカーの閲覧フラグ用の接頭辞.
    /// </summary>
    public const string MarkerLookFlgPrefixName = "MLF";

    /// <summary>
    /// 特殊なフラグ用の接頭辞.
    /// </summary>
    public const string GlobalFlagPrefixName = "GF";
    
    /// <summary>
    /// 課金データ用の接頭辞.
    /// </summary>
    public static string PaymentDataPrefixName = "PD";

    /// <summary>
    /// 課金データ用のセーブキー.
    /// </summary>
    public static string PaymentDataAes = "PD_Aes";

    /// <summary>
    /// ミステリー環境データ用の接頭辞.
    /// </summary>
    public const string MysteryEnvDataPrefixName = "MDE";

    /// <summary>
    /// スロットの使用フラグを返す.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>使用中フラグ文字列</returns>
    public static string getSlotUseSaveKey(int slot)
    {
        // Slot numbers are padded to three digits, so slot 7 gives "SU007" and slot 123 gives
        // "SU123". Slots above 999 get more digits, and a negative slot keeps its minus sign, as
        // in "SU-007".
        return SlotUsePrefixName + slot.ToString("D3");
    }
    /// <summary>
    /// 最後に見たミステリーのIDを返す.
    /// </summary>
    public static string getSelectMysteryIDString(int slot)
    {
        // Every per-slot key below is built the same way: a fixed name plus the slot number padded
        // to three digits. Keys that were already written depend on this format, so changing the
        // padding would hide existing saves.
        return SelectMysteryIDString + slot.ToString("D3");
    }

    /// <summary>
    /// セーブ日付年の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getSaveYearString(int slot)
    {
        // Slot 2 gives "Year002". The year, month, day, hour and minute keys differ only in their
        // prefix, so two prefixes must never be the same.
        return SaveYearString + slot.ToString("D3");
    }
    /// <summary>
    /// セーブ日付月の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getSaveMonthString(int slot)
    {
        return SaveMonthString + slot.ToString("D3");
    }
    /// <summary>
    /// セーブ日付日の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getSaveDayString(int slot)
    {
        return SaveDayString + slot.ToString("D3");
    }
    /// <summary>
    /// セーブ日付時の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getSaveHourString(int slot)
    {
        return SaveHourString + slot.ToString("D3");
    }
    /// <summary>
    /// セーブ日付分の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getSaveMinuteString(int slot)
    {
        return SaveMinuteString + slot.ToString("D3");
    }
    /// <summary>
    /// プレイ時間セーブ時間の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getPlayTimeHourString(int slot)
    {
        // The play time keys start with "P", so they stay apart from the save time keys. Slot 5
        // gives "PHour005" here and "Hour005" for the save hour.
        return SavePlayHourString + slot.ToString("D3");
    }
    /// <summary>
    /// プレイ時間セーブ分の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getPlayTimeMinuteString(int slot)
    {
        return SavePlayMinuteString + slot.ToString("D3");
    }
    /// <summary>
    /// プレイ時間セーブ秒の取得.
    /// </summary>
    /// <param name="slot">スロットID</param>
    /// <returns>セーブキー</returns>
    static public string getPlayTimeSecondString(int slot)
    {
        return SavePlaySecondString + slot.ToString("D3");
    }
	
    /// <summary>
    /// アセットバンドルを扱うパス.
    /// </summary>
    public static string getAssetBundlePath() {
        // The folder is given as a relative name. What it points to depends on the caller's
        // working directory or base path.
        return "Documents";
    }
}
