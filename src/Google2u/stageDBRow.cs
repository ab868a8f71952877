using System.Globalization;
using System;
using System.IO;									// For the StreamReader method to read spreadsheet data file
using UnityEngine;
namespace Google2u{ 
/// <summary>
/// One row of the stage table, with ten columns: six ints and four trimmed strings. The ID argument
/// is not stored.
/// </summary>
[Serializable]
public class stageDBRow : IGoogle2uRow
{
		public int _index;
		public int _stageLv;
		public int _stageNum;
		public int _rate1;
		public int _rate2;
		public int _rate3;
		public string _img;
		public string _description;
		public string _floorData;
		public string _objectData;
	

    /// <summary>
    /// A numeric column that fails to parse is logged and its field keeps its default of 0.
    /// Construction carries on.
    /// </summary>
    public stageDBRow( string __ID,
		string __index,
		string __stageLv,
		string __stageNum,
		string __rate1,
		string __rate2,
		string __rate3,
		string __img,
		string __description,
		string __floorData,
		string __objectData)
	{
			// index
			// Convert String into Integer type (Check First If the Convert string is Success)
			int __index_int32;
			// NumberStyles.Any with the invariant culture accepts "1,200" as 1200, "(5)" as -5 and
			// "3.0" as 3. It rejects "3.5", null or empty text, and values beyond int range.
			if( int.TryParse( __index, NumberStyles.Any , CultureInfo.InvariantCulture,  out __index_int32) == true )
			{ // if success.
				this._index = __index_int32;
			}
			else{ // if failed.
				Debug.LogError("Failed To Convert _index string: " + __index + " to int");
			}

			// stageLv
			// Convert String into Integer type (Check First If the Convert string is Success)
			int __stageLv_int32;
			if( int.TryParse( __stageLv, NumberStyles.Any , CultureInfo.InvariantCulture,  out __stageLv_int32) == true )
			{ // if success.
				this._stageLv = __stageLv_int32;
			}
			else{ // if failed.
				Debug.LogError("Failed To Convert _stageLv string: " + __stageLv + " to int");
			}

			// stageNum
			// Convert String into Integer type (Check First If the Convert string is Success)
			int __stageNum_int32;
			if( int.TryParse( __stageNum, NumberStyles.Any , CultureInfo.InvariantCulture,  out __stageNum_int32) == true )
			{ // if success.
				this._stageNum = __stageNum_int32;
			}
			else{ // if failed.
				Debug.LogError("Failed To Convert _stageNum string: " + __stageNum + " to int");
			}

			// rate1
			// Convert String into Integer type (Check First If the Convert string is Success)
			int __rate1_int32;
			if( int.TryParse( __rate1, NumberStyles.Any , CultureInfo.InvariantCulture,  out __rate1_int32) == true )
			{ // if success.
				this._rate1 = __rate1_int32;
			}
			else{ // if failed.
				Debug.LogError("Failed To Convert _rate1 string: " + __rate1 + " to int");
			}

			// rate2
			// Convert String into Integer type (Check First If the Convert string is Success)
			int __rate2_int32;
			if( int.TryParse( __rate2, NumberStyles.Any , CultureInfo.InvariantCulture,  out __rate2_int32) == true )
			{ // if success.
				this._rate2 = __rate2_int32;
			}
			else{ // if failed.
				Debug.LogError("Failed To Convert _rate2 string: " + __rate2 + " to int");
			}

			// rate3
			// Convert String into Integer type (Check First If the Convert string is Success)
			int __rate3_int32;
			if( int.TryParse( __rate3, NumberStyles.Any , CultureInfo.InvariantCulture,  out __rate3_int32) == true )
			{ // if success.
				this._rate3 = __rate3_int32;
			}
			else{ // if failed.
				Debug.LogError("Failed To Convert _rate3 string: " + __rate3 + " to int");
			}

			// img
			this._img = __img.Trim(); // TrimString from Beginning and End of the word with this command, could be used to remove "\r", "\n", "\t"

			// description
			this._description = __description.Trim(); // TrimString from Beginning and End of the word with this command, could be used to remove "\r", "\n", "\t"

			// floorData
			this._floorData = __floorData.Trim(); // TrimString from Beginning and End of the word with this command, could be used to remove "\r", "\n", "\t"

			// objectData
			this._objectData = __objectData.Trim(); // TrimString from Beginning and End of the word with this command, could be used to remove "\r", "\n", "\t"


	}

		/// <summary>
		/// Column count without the ID. It must match cases 0 to 9 in GetStringDataByIndex.
		/// </summary>
		public int Length
	{
		get
		{
		return (10);
		}
	}

	/// <summary>
	/// Read-only string view by column position, the same as GetStringDataByIndex.
	/// </summary>
	public string this[int i]
	{
		get
		{
		return (GetStringDataByIndex(i));
	    }
	}


		/// <summary>
		/// Order follows the constructor parameters. An index outside 0 to 9 returns an empty
		/// string instead of throwing, and a column that failed to parse reads back as "0".
		/// </summary>
		public string GetStringDataByIndex( int index )
	{
		string get_cvsreader_data = string.Empty;
		switch ( index )
		{
			case 0:
				get_cvsreader_data = this._index.ToString();
				break;
			case 1:
				get_cvsreader_data = this._stageLv.ToString();
				break;
			case 2:
				get_cvsreader_data = this._stageNum.ToString();
				break;
			case 3:
				get_cvsreader_data = this._rate1.ToString();
				break;
			case 4:
				get_cvsreader_data = this._rate2.ToString();
				break;
			case 5:
				get_cvsreader_data = this._rate3.ToString();
				break;
			case 6:
				get_cvsreader_data = this._img.ToString();
				break;
			case 7:
				get_cvsreader_data = this._description.ToString();
				break;
			case 8:
				get_cvsreader_data = this._floorData.ToString();
				break;
			case 9:
				get_cvsreader_data = this._objectData.ToString();
				break;
			default:
				break;
		}
		return (get_cvsreader_data);
	}

	/// <summary>
	/// Column names match case-sensitively and without the leading underscore. An unknown name
	/// returns an empty string.
	/// </summary>
	public string GetStringData( string colID )
	{
		string get_cvsreader_data = string.Empty;
		switch ( colID )
		{
			case "index":
				get_cvsreader_data = this._index.ToString();
				break;
			case "stageLv":
				get_cvsreader_data = this._stageLv.ToString();
				break;
			case "stageNum":
				get_cvsreader_data = this._stageNum.ToString();
				break;
			case "rate1":
				get_cvsreader_data = this._rate1.ToString();
				break;
			case "rate2":
				get_cvsreader_data = this._rate2.ToString();
				break;
			case "rate3":
				get_cvsreader_data = this._rate3.ToString();
				break;
			case "img":
				get_cvsreader_data = this._img.ToString();
				break;
			case "description":
				get_cvsreader_data = this._description.ToString();
				break;
			case "floorData":
				get_cvsreader_data = this._floorData.ToString();
				break;
			case "objectData":
				get_cvsreader_data = this._objectData.ToString();
				break;
			default:
				break;
		}
		return (get_cvsreader_data);
	}

	// use For Debug
	public override string ToString ()
	{
		string combine_string = string.Empty;
		combine_string += "{index : " + _index.ToString() + "} ";
		combine_string += "{stageLv : " + _stageLv.ToString() + "} ";
		combine_string += "{stageNum : " + _stageNum.ToString() + "} ";
		combine_string += "{rate1 : " + _rate1.ToString() + "} ";
		combine_string += "{rate2 : " + _rate2.ToString() + "} ";
		combine_string += "{rate3 : " + _rate3.ToString() + "} ";
		combine_string += "{img : " + _img.ToString() + "} ";
		combine_string += "{description : " + _description.ToString() + "} ";
		combine_string += "{floorData : " + _floorData.ToString() + "} ";
		combine_string += "{objectData : " + _objectData.ToString() + "} ";
		return combine_string;
	}
}

} // namespace Google2u
