/*
 * Static text helpers that format seconds as minutes:seconds clock strings and give a rounded-up
 * countdown. They also convert between column numbers and spreadsheet-style letter names, where 1
 * is A and 27 is AA.
 */
using UnityEngine;

public class FlexiStrUtil {

	public static string get_time_text(float p_time){

		// Negative time is clamped to 0, which shows as 0:00.
		if ( p_time <= 0 ) {
			p_time = 0;
		}

		// Fractions are dropped and minutes are not padded: 125.9 becomes 125 and shows as 2:05.
		float t = Mathf.Floor(p_time);
		float temp = Mathf.Floor(t % 60);
		string secondStr = string.Empty;
		
		if (temp < 10) {
			secondStr = "0" + Mathf.Floor(t % 60).ToString();
		} else {
			float vvv = Mathf.Floor(t % 60);
			secondStr = vvv.ToString();
		}
		
		string text = Mathf.Floor(t / 60).ToString () + ":" + secondStr;

		return text;
	}

	public static string get_race_time_text(float p_time){
		
		float t = Mathf.Floor(p_time);

		float temp = Mathf.Floor(p_time * 1000 - t * 1000);
		
		temp = Mathf.Floor(t % 60);
		string secondStr = string.Empty;
		if (temp < 10) {
			secondStr = "0" + Mathf.Floor(t % 60).ToString();
		} else {
			float vvv = Mathf.Floor(t % 60);
			secondStr = vvv.ToString();
		}
		
		// The millisecond part is padded to three digits, so 61.5 shows as 1:01:500.
		temp = Mathf.Floor(p_time * 1000 - t * 1000);
		string milliStr = string.Empty;
		if (temp < 10) {
			milliStr = "00"+temp.ToString();
		} else if(temp < 100) {
			milliStr = "0" + temp.ToString();
		}else{
			milliStr = temp.ToString();
		}
		
		string text = Mathf.Floor(t / 60).ToString () + ":" + secondStr + ":" + milliStr;

		return text;
	}

	public static string get_count_down_text(float p_time){
		
		// Rounds up, so 0.2 shows as 1, while zero gives an empty string and the counter
		// disappears.
		string text = Mathf.Ceil (p_time).ToString ();
		
		if (text == "0") {
			text = string.Empty;
		}

		return text;	
	}


	public static string ExcelColumnFromNumber(int column)
	{
		string columnString = "";
		decimal columnNumber = column;
		while (columnNumber > 0)
		{
			// Works in bijective base 26: subtracting 1 before the modulo makes 26 map to Z. For
			// 28, 27%26=1 gives B, then (28-2)/26=1 gives A, so the result is AB; zero or less
			// gives an empty string.
			decimal currentLetterNumber = (columnNumber - 1) % 26;
			char currentLetter = (char)(currentLetterNumber + 65);
			columnString = currentLetter + columnString;
			columnNumber = (columnNumber - (currentLetterNumber + 1)) / 26;
		}
		return columnString;
	}
	
	public static int NumberFromExcelColumn(string column)
	{
		int retVal = 0;
		string col = column.ToUpper();
		for (int iChar = col.Length - 1; iChar >= 0; iChar--)
		{
			char colPiece = col[iChar];
			// After upper-casing, A counts as 1 through Z as 26; for example, "AB" = 1*26 + 2 =
			// 28.
			int colNum = colPiece - 64;
			retVal = retVal + colNum * (int)Mathf.Pow(26, col.Length - (iChar + 1));
		}
		return retVal;
	}

}
