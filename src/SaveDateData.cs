/*
 * Keeps a save slot's timestamp as five strings in PlayerPrefs, under per-slot keys from
 * SaveDataStrings (key name plus the slot padded to three digits, so slot 2 gives "Year002").
 * saveDate formats the fields and writes them, and load reads them back. The getters return
 * whatever the last load or saveDate left, or empty strings before either has run.
 */
using UnityEngine;
using System;

/// <summary>
/// 保存用データに日付保存を行うための 簡易クラス.
/// </summary>
[System.Serializable]
public class SaveDateData {
	
	string year_   = string.Empty;
	string month_  = string.Empty;
	string day_    = string.Empty;
	string hour_   = string.Empty;
	string minute_ = string.Empty;
	
	public SaveDateData () {
		
	}
	
	/// <summary>
	/// 保存用データ該当スロットのロード
	/// </summary>
	public void load(int slot) {
		// PlayerPrefs.GetString returns an empty string for a missing key, so an unused slot loads
		// empty fields.
		year_   = UnityEngine.PlayerPrefs.GetString(SaveDataStrings.getSaveYearString(slot));
		month_  = UnityEngine.PlayerPrefs.GetString(SaveDataStrings.getSaveMonthString(slot));
		day_    = UnityEngine.PlayerPrefs.GetString(SaveDataStrings.getSaveDayString(slot));
		hour_   = UnityEngine.PlayerPrefs.GetString(SaveDataStrings.getSaveHourString(slot));
		minute_ = UnityEngine.PlayerPrefs.GetString(SaveDataStrings.getSaveMinuteString(slot));
	}
	
	/// <summary>
	/// 保存.
	/// </summary>
	/// <param name="date">保存データを受け取る簡易クラス.</param>
	/// <param name="slot">スロット番号.</param>
	public void saveDate(DateTime date, int slot) {
		year_   = date.Year.ToString();
		// Month through minute are zero-padded to two digits (5 becomes "05"), while the year is
		// left unpadded.
		month_  = date.Month.ToString("D2");
		day_    = date.Day.ToString("D2");
		hour_   = date.Hour.ToString("D2");
		minute_ = date.Minute.ToString("D2");

        //保存.
		UnityEngine.PlayerPrefs.SetString(SaveDataStrings.getSaveYearString(slot),   year_);
		UnityEngine.PlayerPrefs.SetString(SaveDataStrings.getSaveMonthString(slot),  month_);
		UnityEngine.PlayerPrefs.SetString(SaveDataStrings.getSaveDayString(slot),    day_);
		UnityEngine.PlayerPrefs.SetString(SaveDataStrings.getSaveHourString(slot),   hour_);
		UnityEngine.PlayerPrefs.SetString(SaveDataStrings.getSaveMinuteString(slot), minute_);
	}
	
	public string getYear() {
		return year_;
	}
	
	public string getMonth() {
		return month_;
	}
	
	public string getDay() {
		return day_;
	}
	
	public string getHour() {
		return hour_;
	}
	
	public string getMinute() {
		return minute_;
	}
}
