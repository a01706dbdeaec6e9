/*
 * Decodes 25-letter license keys and reports what the accepted keys grant. For each key,
 * DecodeLicense builds 26 Scramblers from the rows of a fixed 26x26 letter matrix. It then
 * searches for the offset pair whose decoded letters sum back to that same pair, unscrambles the
 * result a second time, and checks the 5-letter tail against a checksum of the 20-letter head.
 * Keys that pass and meet the minimum version are parsed into LicenseInformation records in
 * validLiceseList. The public properties combine those records, counting only ones not yet expired
 * at call time. The install date used for some expiries comes from the caller or from a registry
 * value.
 */
using System;
using System.Collections;

namespace QuariTo.Licenses
{
	public class Decoder
	{
		/// <summary>
		/// Alphabet size: the matrix has this many rows and columns, there is one Scrambler per
		/// row, and it is the modulus used for scrambler offsets and the base of ConvertToInt.
		/// </summary>
		const int MAX_NUMBER_OF_LETTERS = 26;

		/// <summary>
		/// Decoded key length; head plus tail must equal it, and keyIn and keyOut are initialised
		/// with this many spaces.
		/// </summary>
		const int LICENSE_LENGTH = 25;
		const int LICENSE_HEAD_LENGTH =20;
		const int LICENSE_TAIL_LENGTH = 5;

		/// <summary>
		/// Field widths, in the order they are read from the head: 3+2+1+3+1+4+1+1+1+3 = 20, which
		/// is exactly LICENSE_HEAD_LENGTH, so the ID field ends where the checksum tail begins.
		/// </summary>
		const int APPCODE_LENGTH = 3;
		const int VERSION_LENGTH = 2;
		const int TYPE_LENGTH = 1;
		const int DATA_LENGTH = 3;
		const int SECLEVEL_LENGTH = 1;
		const int MACHINEID_LENGTH = 4;
		const int GROUPCOUNT_LENGTH = 1;
		const int OPTION1_LENGTH = 1;
		const int OPTION2_LENGTH = 1;
		const int ID_LENGTH = 3;
	
		/// <summary>
		/// Parsed fields of one key; IsValid stays false until the key's tail matches its checksum,
		/// and that flag also stops the decoding search for the key.
		/// </summary>
		private class LicenseInformation
		{
			private bool bIsValid;
			private String strAppCode = "";
			private String strType = "";
			private short nVersion;
			private int nSecLevel;
			private int nGroupCount;
			private int nData;
			private String strMachineID = "";
			private String strOption1 = "";
			private String strOption2 = "";
			private String strID = "";
			
			/// <summary>
			/// Base date for ExpiryDate when a type A or H key has Option1 "A"; otherwise only
			/// reported through EvaluationInstalled.
			/// </summary>
			private DateTime installDate = DateTime.MinValue;

			public LicenseInformation(DateTime InstallDate)
			{
				installDate = InstallDate;
			}

			public bool IsValid
			{
				get { return bIsValid;}
				set { bIsValid = value;}
			}

			public String AppCode
			{
				get { return strAppCode;}
				set { strAppCode = value;}
			}

			public String Type
			{
				get { return strType;}
				set { strType = value;}
			}

			public short Version
			{
				get { return nVersion;}
				set { nVersion = value;}
			}

			public int SecurityLevel
			{
				get { return nSecLevel;}
				set { nSecLevel = value;}
			}

			public int GroupCount
			{
				get { return nGroupCount;}
				set { nGroupCount = value;}
			}

			public int Data
			{
				get { return nData;}
				set { nData = value;}
			}

			public String MachineId
			{
				get { return strMachineID;}
				set { strMachineID = value;}
			}

			public String Option1
			{
				get { return strOption1;}
				set { strOption1 = value;}
			}

			public String Option2
			{
				get { return strOption2;}
				set { strOption2 = value;}
			}

			public String Id
			{
				get { return strID;}
				set { strID = value;}
			}		

			// date time when all licenses start - options "time" and "floating"
			public static DateTime CustomDateStart
			{
				get { return Stamp.START_DATE;}
			}
			
			/// <summary>
			/// Data is a day count added to a base date plus 23:59:59, so the key lasts until the
			/// end of that day: with Data = 30 and a base at midnight, expiry is 30 days later at
			/// 23:59:59. Types not listed get DateTime.MaxValue, which Expires returns as soon as
			/// it meets it.
			/// </summary>
			public DateTime ExpiryDate
			{
				get
				{
					switch (strType)
					{
						// other types don't have expire data set
						case "A":
						case "H":
							// Option1 "A" makes the day count run from the local install date
							// instead of the shared start date.
							if (strOption1.Equals("A"))
							{
								return installDate.Add(new TimeSpan(nData, 23, 59, 59));
							}
							return CustomDateStart.Add(new TimeSpan(nData, 23, 59, 59));
						case "J":
							return CustomDateStart.Add(new TimeSpan(nData, 23, 59, 59));
					}
					return DateTime.MaxValue;
				}
			}

			public DateTime EvaluationInstalled
			{
				get { return installDate;}
			}
		}

		private int secLevel;
		/// <summary>
		/// Filled entry by entry in DecodeLicense; row i becomes the vector of scramblers[i], so
		/// the table decides every decoded letter.
		/// </summary>
		private char[,] matrix = new char[MAX_NUMBER_OF_LETTERS,MAX_NUMBER_OF_LETTERS];
		/// <summary>
		/// Records that passed the checksum and the MinVersion test, in input order; every public
		/// property walks this list, and when two records qualify equally, that order decides which
		/// one is picked.
		/// </summary>
		private ArrayList validLiceseList = new ArrayList();
		/// <summary>
		/// Selects the registry key read by LocalEvaluationInstalled through ApplicationName; the
		/// constructors without an application code keep this value.
		/// </summary>
		private string ApplicationCode = "PPE";
		
		/// <summary>
		/// The field must be assigned before DecodeLicense runs, because LocalEvaluationInstalled
		/// reads ApplicationCode when it is evaluated as the argument.
		/// </summary>
		public Decoder(ArrayList Licenses, short MinVersion, String applicationCode)
		{
			ApplicationCode = applicationCode;
			DecodeLicense(Licenses, MinVersion, LocalEvaluationInstalled);
		}

		public Decoder(ArrayList Licenses, short MinVersion)
		{
			DecodeLicense(Licenses, MinVersion, LocalEvaluationInstalled);
		}

		/// <summary>
		/// Uses the given install date and never touches the registry.
		/// </summary>
		public Decoder(ArrayList Licenses, short MinVersion, DateTime installDate)
		{
			DecodeLicense(Licenses, MinVersion, installDate);
		}

		/// <summary>
		/// Each element of Licenses is cast to string by the foreach, so a non-string element
		/// throws. An empty list leaves validLiceseList empty, and the properties then return "",
		/// 0, 0, false or DateTime.MinValue.
		/// </summary>
		private void DecodeLicense(ArrayList Licenses, short MinVersion, DateTime installDate)
		{
			// One Scrambler per matrix row; the array is rebuilt for every license, so no
			// scrambler state carries over from one key to the next.
			Scrambler [] scramblers = new Scrambler[MAX_NUMBER_OF_LETTERS];
			/********************************************************************/
			/* The encoding/decoding matrix.                                    */
			/*                                                                  */
			/* Each row is like a substitution ciphering key.                   */
			/*                                                                  */
			/* IMPORTANT: never change the content of this matrix, because      */
			/*            it will be impossible to decode the existing          */
			/*            license keys!                                         */
			/********************************************************************/

			matrix[14 ,22	] = 'U';
			matrix[3 ,17	] = 'G';
			matrix[22,10	] = 'N';
			matrix[0 ,25	] = 'N';
			matrix[18,21	] = 'L';
			matrix[3 ,19	] = 'M';
			matrix[12,22	] = 'C';
			matrix[21,21	] = 'B';
			matrix[10,2	] = 'S';
			matrix[12,20	] = 'Y';
			matrix[2 ,8 	] = 'B';
			matrix[12,1         ]= 'A';
			matrix[9 ,19	] = 'F';
			matrix[25,6	] = 'D';
			matrix[23,21	] = 'L';
			matrix[10,1	] = 'W';
			matrix[21,3	] = 'X';
			matrix[14,10	] = 'S';
			matrix[14,23	] = 'Q';
			matrix[24,6	] = 'C';
			matrix[1 ,3	] = 'A';
			matrix[20,14	] = 'I';
			matrix[10,4	] = 'Y';
			matrix[19,10	] = 'Q';
			matrix[11,4	] = 'H';
			matrix[8 ,3	] = 'E';
			matrix[0 ,0	] = 'M';
			matrix[12,24	] = 'E';
			matrix[6 ,19	] = 'B';
			matrix[1 ,14	] = 'R';
			matrix[25,19	] = 'R';
			matrix[20,10	] = 'O';
			matrix[25,9	] = 'E';
			matrix[8 ,12	] = 'C';
			matrix[14,21	] = 'D';
			matrix[4 ,24	] = 'R';
			matrix[18,19	] = 'X';
			matrix[15,9	] = 'E';
			matrix[18,3	] = 'Q';
			matrix[3 ,14	] = 'Q';
			matrix[18,25	] = 'U';
			matrix[18,9	] = 'P';
			matrix[25,15	] = 'W';
			matrix[7 ,23	] = 'F';
			matrix[19,25	] = 'G';
			matrix[25,10	] = 'P';
			matrix[1 ,12	] = 'L';
			matrix[5 ,0	] = 'M';
			matrix[12,7	] = 'M';
			matrix[17,20	] = 'J';
			matrix[25,3	] = 'A';
			matrix[3 ,9	] = 'T';
			matrix[12,17	] = 'W';
			matrix[11,8	] = 'B';
			matrix[12,8	] = 'Z';
			matrix[15,22	] = 'H';
			matrix[6 ,9	] = 'S';
			matrix[19,15	] = 'E';
			matrix[15,21	] = 'J';
			matrix[13,4	] = 'F';
			matrix[8 ,24	] = 'Y';
			matrix[9 ,20	] = 'U';
			matrix[9 ,5	] = 'S';
			matrix[19,9	] = 'D';
			matrix[11,22	] = 'W';
			matrix[8 ,17	] = 'L';
			matrix[13,10	] = 'X';
			matrix[8 ,9	] = 'U';
			matrix[14,15	] = 'M';
			matrix[25,5	] = 'C';
			matrix[0 ,20	] = 'A';
			matrix[0 ,1	] = 'K';
			matrix[17,14	] = 'A';
			matrix[8 ,23	] = 'K';
			matrix[0 ,8	] = 'C';
			matrix[8 ,25	] = 'G';
			matrix[20,4	] = 'Z';
			matrix[9 ,9	] = 'C';
			matrix[14,12	] = 'B';
			matrix[9 ,11	] = 'P';
			matrix[13,19	] = 'J';
			matrix[17,24	] = 'S';
			matrix[10,19	] = 'Q';
			matrix[20,8	] = 'W';
			matrix[4 ,5	] = 'I';
			matrix[6 ,22	] = 'W';
			matrix[13,6	] = 'I';
			matrix[23,22	] = 'E';
			matrix[5 ,22	] = 'T';
			matrix[24,1	] = 'P';
			matrix[5 ,5	] = 'Z';
			matrix[7 ,17	] = 'L';
			matrix[17,21	] = 'M';
			matrix[4 ,10	] = 'W';
			matrix[8 ,22	] = 'H';
			matrix[14,13	] = 'N';
			matrix[14,16	] = 'X';
			matrix[6 ,18	] = 'C';
			matrix[4 ,15	] = 'G';
			matrix[4 ,17	] = 'D';
			matrix[20,23	] = 'B';
			matrix[9 ,6	] = 'I';
			matrix[20,18	] = 'G';
			matrix[20,19	] = 'N';
			matrix[19,4	] = 'N';
			matrix[24,20	] = 'D';
			matrix[9 ,3	] = 'R';
			matrix[14,4	] = 'W';
			matrix[5 ,10	] = 'K';
			matrix[10,8	] = 'M';
			matrix[24,22	] = 'B';
			matrix[20,9	] = 'R';
			matrix[18,13	] = 'B';
			matrix[10,9	] = 'G';
			matrix[3 ,10	] = 'B';
			matrix[9 ,23	] = 'T';
			matrix[24,18	] = 'V';
			matrix[11,5	] = 'Z';
			matrix[22,17	] = 'T';
			matrix[24,3	] = 'T';
			matrix[6 ,10	] = 'O';
			matrix[6 ,23	] = 'M';
			matrix[1 ,5	] = 'K';
			matrix[19,3	] = 'U';
			matrix[11,2	] = 'E';
			matrix[19,0	] = 'O';
			matrix[11,16	] = 'J';
			matrix[15,4	] = 'V';
			matrix[18,10	] = 'F';
			matrix[0 ,22	] = 'T';
			matrix[10,5	] = 'F';
			matrix[1 ,4	] = 'T';
			matrix[23,25	] = 'C';
			matrix[21,18	] = 'M';
			matrix[12,14	] = 'R';
			matrix[23,2	] = 'P';
			matrix[1 ,16	] = 'P';
			matrix[7 ,8	] = 'A';
			matrix[25,11	] = 'O';
			matrix[15,23	] = 'K';
			matrix[21,25	] = 'Y';
			matrix[1 ,0	] = 'Q';
			matrix[24,0	] = 'S';
			matrix[21,11	] = 'E';
			matrix[18,11	] = 'Y';
			matrix[16,1	] = 'V';
			matrix[1 ,1	] = 'Z';
			matrix[23,13	] = 'H';
			matrix[5 ,7	] = 'P';
			matrix[10,23	] = 'O';
			matrix[3 ,1	] = 'Y';
			matrix[15,24	] = 'O';
			matrix[4 ,21	] = 'P';
			matrix[22,14	] = 'O';
			matrix[0 ,18	] = 'W';
			matrix[24,7	] = 'U';
			matrix[17,23	] = 'Z';
			matrix[18,12	] = 'I';
			matrix[16,9	] = 'K';
			matrix[0 ,16	] = 'J';
			matrix[11,19	] = 'L';
			matrix[1 ,10	] = 'U';
			matrix[1 ,21	] = 'C';
			matrix[6 ,2	] = 'Q';
			matrix[7 ,25	] = 'Z';
			matrix[14,14	] = 'Z';
			matrix[10,10	] = 'A';
			matrix[22,22	] = 'M';
			matrix[3 ,13	] = 'C';
			matrix[2 ,15	] = 'R';
			matrix[23,5	] = 'W';
			matrix[8 ,19	] = 'N';
			matrix[1 ,6	] = 'Y';
			matrix[25,17	] = 'K';
			matrix[14,2	] = 'L';
			matrix[12,10	] = 'L';
			matrix[6 ,16	] = 'H';
			matrix[4 ,12	] = 'K';
			matrix[13,12	] = 'Z';
			matrix[2 ,22	] = 'K';
			matrix[24,15	] = 'W';
			matrix[5 ,3	] = 'F';
			matrix[17,19	] = 'I';
			matrix[18,7	] = 'K';
			matrix[19,20	] = 'V';
			matrix[16,5	] = 'X';
			matrix[5 ,23	] = 'G';
			matrix[19,12	] = 'M';
			matrix[22,6	] = 'D';
			matrix[9 ,24	] = 'O';
			matrix[0 ,6	] = 'L';
			matrix[17,4	] = 'P';
			matrix[10,6	] = 'J';
			matrix[0 ,14	] = 'I';
			matrix[15,5	] = 'R';
			matrix[14,3	] = 'H';
			matrix[3 ,0	] = 'R';
			matrix[11,18	] = 'G';
			matrix[16,24	] = 'Y';
			matrix[4 ,22	] = 'J';
			matrix[13,9	] = 'N';
			matrix[6 ,1	] = 'K';
			matrix[4 ,25	] = 'Y';
			matrix[0 ,3	] = 'U';
			matrix[11,1	] = 'I';
			matrix[14,19	] = 'O';
			matrix[17,7	] = 'T';
			matrix[16,3	] = 'G';
			matrix[7 ,13	] = 'D';
			matrix[18,20	] = 'Z';
			matrix[7 ,18	] = 'N';
			matrix[22,2	] = 'X';
			matrix[18,18	] = 'O';
			matrix[0 ,13	] = 'R';
			matrix[3 ,25	] = 'L';
			matrix[12,23	] = 'F';
			matrix[17,0	] = 'V';
			matrix[8 ,16	] = 'O';
			matrix[11,15	] = 'U';
			matrix[2 ,12	] = 'M';
			matrix[8 ,4	] = 'X';
			matrix[25,2	] = 'Z';
			matrix[16,25	] = 'E';
			matrix[23,15	] = 'K';
			matrix[14,7	] = 'T';
			matrix[3 ,23	] = 'H';
			matrix[0 ,9	] = 'Q';
			matrix[0 ,21	] = 'Z';
			matrix[19,7	] = 'F';
			matrix[3 ,8	] = 'A';
			matrix[16,15	] = 'S';
			matrix[6 ,11	] = 'R';
			matrix[9 ,0	] = 'E';
			matrix[4 ,7	] = 'Z';
			matrix[8 ,5	] = 'T';
			matrix[23,9	] = 'T';
			matrix[5 ,11	] = 'X';
			matrix[10,16	] = 'T';
			matrix[10,22	] = 'H';
			matrix[18,0	] = 'R';
			matrix[15,10	] = 'X';
			matrix[20,21	] = 'T';
			matrix[12,16	] = 'N';
			matrix[14,24	] = 'G';
			matrix[6 ,25	] = 'P';
			matrix[21,12	] = 'F';
			matrix[13,3	] = 'G';
			matrix[5 ,8	] = 'H';
			matrix[22,11	] = 'Q';
			matrix[12,11	] = 'H';
			matrix[5 ,19	] = 'I';
			matrix[24,12	] = 'A';
			matrix[21,1	] = 'I';
			matrix[7 ,9	] = 'S';
			matrix[22,23	] = 'G';
			matrix[22,4	] = 'S';
			matrix[22,1	] = 'H';
			matrix[23,19	] = 'A';
			matrix[20,16	] = 'C';
			matrix[17,10	] = 'G';
			matrix[16,18	] = 'U';
			matrix[10,20	] = 'X';
			matrix[20,25	] = 'Y';
			matrix[9 ,1	] = 'Z';
			matrix[22,21	] = 'K';
			matrix[17,2	] = 'E';
			matrix[13,14	] = 'W';
			matrix[0 ,24	] = 'F';
			matrix[17,13	] = 'X';
			matrix[6 ,0	] = 'E';
			matrix[5 ,24	] = 'W';
			matrix[13,21	] = 'M';
			matrix[24,19	] = 'Q';
			matrix[9 ,2	] = 'J';
			matrix[3 ,3	] = 'W';
			matrix[8 ,14	] = 'W';
			matrix[20,2	] = 'A';
			matrix[10,11	] = 'K';
			matrix[10,25	] = 'U';
			matrix[22,19	] = 'E';
			matrix[9 ,7	] = 'W';
			matrix[4 ,19	] = 'L';
			matrix[2 ,10	] = 'T';
			matrix[11,9	] = 'S';
			matrix[8 ,1	] = 'B';
			matrix[21,19	] = 'T';
			matrix[14,0	] = 'E';
			matrix[21,10	] = 'C';
			matrix[25,8	] = 'Q';
			matrix[12,6	] = 'D';
			matrix[24,9	] = 'K';
			matrix[25,7	] = 'U';
			matrix[7 ,5	] = 'J';
			matrix[18,8	] = 'C';
			matrix[2 ,4	] = 'E';
			matrix[25,21	] = 'H';
			matrix[24,4	] = 'M';
			matrix[19,21	] = 'H';
			matrix[1 ,9	] = 'F';
			matrix[19,18	] = 'T';
			matrix[25,1	] = 'G';
			matrix[7 ,7	] = 'Q';
			matrix[25,24	] = 'M';
			matrix[23,16	] = 'G';
			matrix[12,2	] = 'B';
			matrix[25,14	] = 'V';
			matrix[0 ,10	] = 'D';
			matrix[10,7	] = 'C';
			matrix[19,8	] = 'B';
			matrix[4 ,4	] = 'V';
			matrix[22,16	] = 'L';
			matrix[25,0	] = 'I';
			matrix[2 ,17	] = 'H';
			matrix[12,19	] = 'I';
			matrix[3 ,24	] = 'I';
			matrix[6 ,13	] = 'U';
			matrix[6 ,12	] = 'X';
			matrix[6 ,8	] = 'Y';
			matrix[25,13	] = 'Y';
			matrix[22,13	] = 'F';
			matrix[8 ,6	] = 'J';
			matrix[20,3	] = 'M';
			matrix[2 ,6	] = 'L';
			matrix[7 ,2	] = 'C';
			matrix[16,22	] = 'W';
			matrix[15,6	] = 'Z';
			matrix[20,15	] = 'J';
			matrix[8 ,20	] = 'F';
			matrix[13,8	] = 'R';
			matrix[14,1	] = 'Y';
			matrix[3 ,4	] = 'J';
			matrix[14,6	] = 'J';
			matrix[20,24	] = 'X';
			matrix[21,23	] = 'G';
			matrix[12,9	] = 'X';
			matrix[10,0	] = 'Z';
			matrix[14,25	] = 'F';
			matrix[24,8	] = 'F';
			matrix[14,20	] = 'V';
			matrix[11,7	] = 'X';
			matrix[22,3	] = 'C';
			matrix[5 ,20	] = 'L';
			matrix[18,14	] = 'N';
			matrix[14,5	] = 'R';
			matrix[7 ,12	] = 'Y';
			matrix[21,17	] = 'D';
			matrix[1 ,25	] = 'X';
			matrix[17,15	] = 'B';
			matrix[3 ,18	] = 'U';
			matrix[2 ,18	] = 'Z';
			matrix[20,7	] = 'V';
			matrix[5 ,16	] = 'O';
			matrix[3 ,6	] = 'X';
			matrix[9 ,16	] = 'Y';
			matrix[13,18	] = 'B';
			matrix[25,23	] = 'B';
			matrix[20,1	] = 'Q';
			matrix[23,17	] = 'B';
			matrix[21,24	] = 'U';
			matrix[19,24	] = 'Y';
			matrix[21,7	] = 'N';
			matrix[21,5	] = 'K';
			matrix[10,14	] = 'R';
			matrix[16,7	] = 'R';
			matrix[1 ,8	] = 'N';
			matrix[5 ,4	] = 'R';
			matrix[7 ,1	] = 'P';
			matrix[25,20	] = 'N';
			matrix[2 ,0	] = 'F';
			matrix[7 ,14	] = 'K';
			matrix[7 ,22	] = 'W';
			matrix[22,20	] = 'R';
			matrix[2 ,1	] = 'N';
			matrix[16,21	] = 'I';
			matrix[19,17	] = 'P';
			matrix[7 ,20	] = 'R';
			matrix[2 ,7	] = 'D';
			matrix[23,24	] = 'V';
			matrix[5 ,1	] = 'U';
			matrix[7 ,6	] = 'O';
			matrix[21,16	] = 'S';
			matrix[20,0	] = 'H';
			matrix[18,1	] = 'G';
			matrix[17,17	] = 'F';
			matrix[6 ,20	] = 'F';
			matrix[17,18	] = 'K';
			matrix[17,12	] = 'D';
			matrix[20,12	] = 'S';
			matrix[23,0	] = 'X';
			matrix[15,1	] = 'B';
			matrix[20,5	] = 'L';
			matrix[12,15	] = 'U';
			matrix[0 ,17	] = 'X';
			matrix[7 ,16	] = 'V';
			matrix[4 ,14	] = 'E';
			matrix[7 ,21	] = 'B';
			matrix[8 ,18	] = 'D';
			matrix[0 ,19	] = 'S';
			matrix[19,11	] = 'C';
			matrix[23,23	] = 'F';
			matrix[19,14	] = 'W';
			matrix[21,4	] = 'H';
			matrix[18,17	] = 'E';
			matrix[8 ,7	] = 'M';
			matrix[4 ,2	] = 'F';
			matrix[1 ,18	] = 'D';
			matrix[4 ,8	] = 'N';
			matrix[23,10	] = 'R';
			matrix[1 ,20	] = 'I';
			matrix[2 ,21	] = 'W';
			matrix[19,2	] = 'S';
			matrix[21,13	] = 'Q';
			matrix[2 ,25	] = 'S';
			matrix[8 ,10	] = 'P';
			matrix[4 ,13	] = 'Q';
			matrix[16,4	] = 'L';
			matrix[8 ,15	] = 'A';
			matrix[16,14	] = 'P';
			matrix[12,12	] = 'S';
			matrix[17,1	] = 'Q';
			matrix[13,2	] = 'O';
			matrix[18,4	] = 'S';
			matrix[16,19	] = 'Z';
			matrix[19,19	] = 'X';
			matrix[13,15	] = 'S';
			matrix[1 ,19	] = 'W';
			matrix[20,17	] = 'K';
			matrix[17,16	] = 'O';
			matrix[11,20	] = 'R';
			matrix[13,22	] = 'D';
			matrix[1 ,2	] = 'S';
			matrix[2 ,3	] = 'C';
			matrix[3 ,16	] = 'Z';
			matrix[2 ,23	] = 'J';
			matrix[21,22	] = 'V';
			matrix[8 ,11	] = 'I';
			matrix[23,14	] = 'S';
			matrix[22,0	] = 'W';
			matrix[17,6	] = 'H';
			matrix[7 ,15	] = 'U';
			matrix[5 ,13	] = 'V';
			matrix[16,23	] = 'D';
			matrix[24,25	] = 'G';
			matrix[11,6	] = 'N';
			matrix[7 ,11	] = 'X';
			matrix[15,16	] = 'F';
			matrix[19,16	] = 'K';
			matrix[15,15	] = 'D';
			matrix[3 ,2	] = 'P';
			matrix[13,0	] = 'Y';
			matrix[12,0	] = 'G';
			matrix[12,25	] = 'K';
			matrix[3 ,7	] = 'N';
			matrix[5 ,12	] = 'S';
			matrix[4 ,20	] = 'M';
			matrix[6 ,14	] = 'G';
			matrix[22,8	] = 'Y';
			matrix[6 ,7	] = 'D';
			matrix[3 ,20	] = 'F';
			matrix[1 ,23	] = 'E';
			matrix[14,17	] = 'A';
			matrix[17,5	] = 'U';
			matrix[0 ,5	] = 'V';
			matrix[12,13	] = 'O';
			matrix[12,4	] = 'T';
			matrix[23,11	] = 'N';
			matrix[9 ,22	] = 'B';
			matrix[23,8	] = 'U';
			matrix[24,23	] = 'I';
			matrix[24,14	] = 'N';
			matrix[0 ,23	] = 'O';
			matrix[23,12	] = 'M';
			matrix[10,15	] = 'V';
			matrix[19,13	] = 'A';
			matrix[2 ,5	] = 'A';
			matrix[19,22	] = 'R';
			matrix[21,0	] = 'R';
			matrix[15,17	] = 'N';
			matrix[6 ,3	] = 'I';
			matrix[1 ,7	] = 'G';
			matrix[11,23	] = 'D';
			matrix[2 ,20	] = 'U';
			matrix[11,25	] = 'T';
			matrix[18,2	] = 'H';
			matrix[9 ,15	] = 'G';
			matrix[16,11	] = 'O';
			matrix[10,17	] = 'N';
			matrix[2 ,24	] = 'V';
			matrix[23,20	] = 'I';
			matrix[23,7	] = 'Y';
			matrix[10,12	] = 'I';
			matrix[14,11	] = 'P';
			matrix[16,2	] = 'F';
			matrix[25,4	] = 'L';
			matrix[12,5	] = 'V';
			matrix[9 ,10	] = 'A';
			matrix[8 ,13	] = 'Z';
			matrix[6 ,5	] = 'N';
			matrix[15,2	] = 'P';
			matrix[24,24	] = 'J';
			matrix[24,11	] = 'Z';
			matrix[9 ,17	] = 'X';
			matrix[11,21	] = 'C';
			matrix[8 ,8	] = 'R';
			matrix[8 ,21	] = 'S';
			matrix[4 ,16	] = 'A';
			matrix[9 ,25	] = 'V';
			matrix[7 ,10	] = 'H';
			matrix[1 ,15	] = 'B';
			matrix[16,20	] = 'A';
			matrix[15,18	] = 'S';
			matrix[5 ,18	] = 'C';
			matrix[0 ,15	] = 'P';
			matrix[14,9	] = 'K';
			matrix[15,7	] = 'W';
			matrix[15,13	] = 'I';
			matrix[0 ,4	] = 'H';
			matrix[20,20	] = 'P';
			matrix[25,18	] = 'X';
			matrix[10,3	] = 'P';
			matrix[4 ,0	] = 'H';
			matrix[1 ,11	] = 'O';
			matrix[2 ,13	] = 'X';
			matrix[2 ,9	] = 'Y';
			matrix[22,7	] = 'V';
			matrix[23,4	] = 'D';
			matrix[19,1	] = 'L';
			matrix[2 ,14	] = 'O';
			matrix[14,8	] = 'C';
			matrix[21,8	] = 'L';
			matrix[8 ,0	] = 'Q';
			matrix[4 ,18	] = 'T';
			matrix[11,0	] = 'V';
			matrix[13,16	] = 'P';
			matrix[4 ,6	] = 'O';
			matrix[13,13	] = 'H';
			matrix[10,24	] = 'B';
			matrix[0 ,12	] = 'B';
			matrix[0 ,2	] = 'G';
			matrix[4 ,9	] = 'U';
			matrix[16,6	] = 'Q';
			matrix[18,24	] = 'A';
			matrix[11,10	] = 'Y';
			matrix[9 ,18	] = 'D';
			matrix[21,20	] = 'W';
			matrix[9 ,12	] = 'H';
			matrix[24,2	] = 'R';
			matrix[18,16	] = 'V';
			matrix[6 ,15	] = 'J';
			matrix[5 ,9	] = 'D';
			matrix[11,17	] = 'F';
			matrix[16,0	] = 'N';
			matrix[19,5	] = 'Z';
			matrix[3 ,22	] = 'K';
			matrix[20,6	] = 'D';
			matrix[15,12	] = 'C';
			matrix[18,15	] = 'M';
			matrix[3 ,21	] = 'S';
			matrix[2 ,16	] = 'G';
			matrix[17,3	] = 'Y';
			matrix[7 ,0	] = 'T';
			matrix[2 ,2	] = 'I';
			matrix[15,0	] = 'A';
			matrix[24,17	] = 'L';
			matrix[17,11	] = 'C';
			matrix[21,9	] = 'J';
			matrix[22,18	] = 'A';
			matrix[13,20	] = 'Q';
			matrix[9 ,8	] = 'M';
			matrix[3 ,5	] = 'E';
			matrix[21,14	] = 'O';
			matrix[2 ,19	] = 'Q';
			matrix[17,8	] = 'N';
			matrix[16,10	] = 'H';
			matrix[25,25	] = 'T';
			matrix[22,12	] = 'I';
			matrix[5 ,2	] = 'Q';
			matrix[13,24	] = 'E';
			matrix[9 ,4	] = 'K';
			matrix[24,16	] = 'X';
			matrix[5 ,21	] = 'N';
			matrix[12,21	] = 'P';
			matrix[10,13	] = 'E';
			matrix[9 ,14	] = 'N';
			matrix[18,23	] = 'T';
			matrix[13,23	] = 'T';
			matrix[15,3	] = 'U';
			matrix[14,18	] = 'I';
			matrix[21,6	] = 'Z';
			matrix[4 ,1	] = 'X';
			matrix[22,24	] = 'B';
			matrix[24,21	] = 'H';
			matrix[6 ,6	] = 'T';
			matrix[15,8	] = 'M';
			matrix[19,6	] = 'I';
			matrix[7 ,24	] = 'I';
			matrix[25,16	] = 'S';
			matrix[9 ,13	] = 'L';
			matrix[24,10	] = 'E';
			matrix[0 ,7	] = 'Y';
			matrix[9 ,21	] = 'Q';
			matrix[10,18	] = 'L';
			matrix[6 ,4	] = 'A';
			matrix[13,7	] = 'L';
			matrix[18,6	] = 'J';
			matrix[6 ,21	] = 'V';
			matrix[15,20	] = 'T';
			matrix[19,23	] = 'J';
			matrix[4 ,23	] = 'C';
			matrix[1 ,22	] = 'H';
			matrix[12,3	] = 'Q';
			matrix[20,22	] = 'U';
			matrix[11,14	] = 'K';
			matrix[15,19	] = 'G';
			matrix[16,16	] = 'B';
			matrix[6 ,24	] = 'L';
			matrix[6 ,17	] = 'Z';
			matrix[18,22	] = 'D';
			matrix[24,13	] = 'Y';
			matrix[16,13	] = 'C';
			matrix[7 ,4	] = 'G';
			matrix[11,12	] = 'M';
			matrix[13,25	] = 'V';
			matrix[20,13	] = 'E';
			matrix[5 ,17	] = 'A';
			matrix[21,2	] = 'P';
			matrix[11,11	] = 'P';
			matrix[8 ,2	] = 'V';
			matrix[13,17	] = 'K';
			matrix[23,6	] = 'O';
			matrix[5 ,14	] = 'E';
			matrix[16,12	] = 'T';
			matrix[1 ,13	] = 'V';
			matrix[15,25	] = 'Q';
			matrix[15,11	] = 'Y';
			matrix[11,13	] = 'Q';
			matrix[24,5	] = 'O';
			matrix[21,15	] = 'A';
			matrix[4 ,3	] = 'B';
			matrix[2 ,11	] = 'P';
			matrix[1 ,17	] = 'J';
			matrix[10,21	] = 'D';
			matrix[13,5	] = 'A';
			matrix[7 ,3	] = 'M';
			matrix[22,9	] = 'U';
			matrix[23,18	] = 'Z';
			matrix[4 ,11	] = 'S';
			matrix[23,1	] = 'Q';
			matrix[22,5	] = 'J';
			matrix[22,25	] = 'P';
			matrix[17,22	] = 'W';
			matrix[3 ,11	] = 'V';
			matrix[25,12	] = 'J';
			matrix[5 ,6	] = 'Y';
			matrix[16,17	] = 'M';
			matrix[17,25	] = 'R';
			matrix[17,9	] = 'L';
			matrix[3 ,12	] = 'O';
			matrix[22,15	] = 'Z';
			matrix[5 ,25	] = 'J';
			matrix[5 ,15	] = 'B';
			matrix[12,18	] = 'J';
			matrix[23,3	] = 'J';
			matrix[20,11	] = 'F';
			matrix[13,11	] = 'U';
			matrix[11,24	] = 'O';
			matrix[3 ,15	] = 'D';
			matrix[1 ,24	] = 'M';
			matrix[25,22	] = 'F';
			matrix[7 ,19	] = 'E';
			matrix[15,14	] = 'L';
			matrix[0 ,11	] = 'E';
			matrix[16,8	] = 'J';
			matrix[13,1	] = 'C';
			matrix[18,5	] = 'W';
			matrix[11,3	] = 'A';
		
			/************************************************************************/
			/* Main body                                                            */
			/************************************************************************/

			foreach (string l in Licenses)
			{
				// Hyphens are dropped and letters upper-cased so grouped or lower-case input
				// decodes the same way. A key longer than 25 letters makes ReplaceChar throw, and
				// that exception escapes the constructor. A shorter key leaves the remaining
				// keyOut positions as they were.
				string license = l.Replace("-", "");
				license = license.ToUpper();
				// A fresh record per key, so one key failing the checksum cannot mark another key
				// valid.
				LicenseInformation info = new LicenseInformation(installDate);

				// Waits 200 ms per key, so decoding N keys always takes at least N × 0.2 s.
				System.Threading.Thread.Sleep(200);
				// Row i of the matrix is copied into a 26-letter vector and handed to
				// scramblers[i] through setVector.
				for(int i=0; i < MAX_NUMBER_OF_LETTERS; i++)
				{
					scramblers[i] = new Scrambler();
					char [] input = new char[MAX_NUMBER_OF_LETTERS];
					for (int j = 0; j < MAX_NUMBER_OF_LETTERS; j++)
					{
						input[j] = matrix[i,j];
					}
					scramblers[i].setVector(input);
				}  

				
				// Both buffers start as 25 spaces, matching LICENSE_LENGTH, so ReplaceChar can
				// overwrite any position of a full-length key.
				string keyIn = "                         ";
				string keyOut = "                         ";

				// Tries all 26×26 (column, row) pairs until one yields a checksum-valid key.
				// Position i is inverted through scrambler (column + row + i) % 26; for example,
				// column 3, row 5 and i = 20 use scrambler 2.
				for (int column = 0; column < MAX_NUMBER_OF_LETTERS && !info.IsValid; column++)
				{
					for (int row = 0; row < MAX_NUMBER_OF_LETTERS && !info.IsValid; row++)
					{
						for (int i = 0; i < license.Length; i++)
						{
							// keyOut is reused across candidate pairs, so every position of a
							// full-length key is overwritten on each pass before the sum below is
							// taken.
							keyOut = ReplaceChar(keyOut, i, scramblers[(column + row + i) % MAX_NUMBER_OF_LETTERS].GetInverse(license[i]));
						}
						// Self-check: the letter values of keyOut ('A' = 0) are summed and split
						// as tmp = c × 26 + r. Only the pair equal to (c, r) goes on; a sum of 133
						// gives c = 5 and r = 3. Pairs with the same column + row give the same
						// keyOut, and this test keeps just one of them. Sums of 676 or more never
						// match, because column stays below 26.
						int tmp = 0;
						for (int i = 0; i < keyOut.Length; i++)
						{
							tmp = tmp + keyOut[i] - (65);
						}
						long c = 0;
						long r = 0;
						c = Math.DivRem(tmp, 26, out r);
					
					
						if (column == c && row == r)
						{
							// Second pass: position i is inverted through scramblers[i] with no
							// offset, which yields the plain key.
							for (int i = 0; i < keyOut.Length; i++)
							{
								keyIn = ReplaceChar(keyIn, i, scramblers[i].GetInverse(keyOut[i]));
							}

							// The first 20 letters hold the fields; the last 5 must equal the
							// checksum computed from them.
							String head = keyIn.Substring(0, LICENSE_HEAD_LENGTH);
							String tail = keyIn.Substring(LICENSE_HEAD_LENGTH, LICENSE_TAIL_LENGTH);
							String cs = CalcChecksum(head);
								

							// On a mismatch nothing is recorded, and the search goes on with the
							// next pair.
							if (tail == cs)
							{
								// Fields are read left to right from keyIn, with i advancing by
								// each width in turn.
								int i = 0;
								info.AppCode	= keyIn.Substring(i, APPCODE_LENGTH);
								i = i + APPCODE_LENGTH;

								String sv		= keyIn.Substring(i, VERSION_LENGTH);

								// The first letter gives the major number (A = 1) and the second
								// letter adds tenths before Convert.ToInt16 rounds to the nearest
								// integer, with ties going to the even number. "CE" gives 3 + 0.4
								// = 3.4, which becomes 3; "CF" gives 3.5, which becomes 4.
								info.Version	= Convert.ToInt16((sv[0] - 65 + 1) + (((float)(sv[1] - 65)) / 10));
								i = i + VERSION_LENGTH;

								info.Type		= keyIn.Substring(i, TYPE_LENGTH);
								i = i + TYPE_LENGTH;


								// Three base-26 letters, so Data ranges from 0 ("AAA") to 17575
								// ("ZZZ").
								info.Data		= ConvertToInt(keyIn.Substring(i, DATA_LENGTH));
								i = i + DATA_LENGTH;

								info.SecurityLevel= ConvertToInt(keyIn.Substring(i, SECLEVEL_LENGTH));
								i = i + SECLEVEL_LENGTH;
							
								info.MachineId	= keyIn.Substring(i, MACHINEID_LENGTH);
								i = i + MACHINEID_LENGTH;

								info.GroupCount	= ConvertToInt(keyIn.Substring(i, GROUPCOUNT_LENGTH));
								i = i + GROUPCOUNT_LENGTH;

								info.Option1	= keyIn.Substring(i, OPTION1_LENGTH);
								i = i + OPTION1_LENGTH;

								info.Option2	= keyIn.Substring(i, OPTION2_LENGTH);
								i = i + OPTION2_LENGTH;

								info.Id		= keyIn.Substring(i, ID_LENGTH);

								// Set before the version test, so the search loops for this key
								// stop even when the record is then dropped for being too old.
								info.IsValid = true;

								// Keys below MinVersion pass decoding but are not kept, so no
								// property ever sees them.
								if (info.Version >= (short)MinVersion)
								{
									validLiceseList.Add(info);
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// True when at least one kept record has an expiry later than the current local time.
		/// </summary>
		public bool IsValid
		{
			get
			{
				foreach (LicenseInformation info in validLiceseList)
				{
					if (info.IsValid && info.ExpiryDate > DateTime.Now)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Falls back to the first record's AppCode even if that record has expired. An unexpired
		/// "PPE" record is returned at once; otherwise the last unexpired record's code wins.
		/// </summary>
		public String Application
		{
			get
			{
				String val = "";
				foreach (LicenseInformation info in validLiceseList)
				{
					// peek first license
					if (val.Length == 0)
                        val = info.AppCode;

					// use only valid
					if (info.IsValid && info.ExpiryDate > DateTime.Now)
					{
						// but if ppe
						if (info.AppCode.Equals("PPE"))
						{
							return info.AppCode;
						}
                        val = info.AppCode;
					}		
				}		
				return val;
			}
		}

		/// <summary>
		/// Same selection as Application, but an unexpired "C" is returned at once. The chosen
		/// letter is then folded, so B is reported as A and D as C.
		/// </summary>
		public String Type
		{
			get
			{
				String val = "";
				foreach (LicenseInformation info in validLiceseList)
				{
					if (val.Length == 0)
						val = info.Type;

					if (info.IsValid && info.ExpiryDate > DateTime.Now)
					{
						// in the case there are more than 1 valid license, C takes everything over 
						if (info.Type.Equals("C"))
						{
							return info.Type;
						}
						val = info.Type;
					}		
				}

				// A, B = A
				// C, D = C
				switch (val)
				{
					case "A":
					case "B": return "A";
					case "C":
					case "D": return "C";
				}
				return val;
			}
		}

		/// <summary>
		/// Version of the first unexpired record in list order, or 0 when none is left.
		/// </summary>
		public Int16 Version
		{
			get
			{
				foreach (LicenseInformation info in validLiceseList)
				{
					if (info.IsValid && info.ExpiryDate > DateTime.Now)
						return info.Version;
				}
				return 0;
			}
		}

		/// <summary>
		/// Adds up the seats granted by unexpired records. A type A record returns -1 at once, and
		/// so does a type C, D or G record with Data 0. Otherwise C, D and G add Data, H adds
		/// SecurityLevel unless the secLevel field is 0, and other types add nothing. Two unexpired
		/// C records with Data 5 and 10 give 15.
		/// </summary>
		public int UserCount
		{
			get
			{
				int count = 0;
				foreach (LicenseInformation info in validLiceseList)
				{
					if (info.IsValid && info.ExpiryDate > DateTime.Now)
					{
						switch (info.Type)
						{
							case "A":
								return -1;

							case "C":
							case "D":
							case "G":
								if (info.Data == 0)
								{
									return -1;
								}
								count += info.Data;
								break;
							case "H":
								if (secLevel == 0)
								{
									return -1;
								}
								count += info.SecurityLevel;
								break;
						}
						
					}		
				}		
				return count;
			}
		}

		/// <summary>
		/// Latest expiry among unexpired records; DateTime.MaxValue is returned as soon as it is
		/// seen, and DateTime.MinValue means no record is active.
		/// </summary>
		public DateTime Expires
		{
			get
			{
				DateTime result = DateTime.MinValue;
				foreach (LicenseInformation info in validLiceseList)
				{
					if (info.IsValid && info.ExpiryDate > DateTime.Now)
					{
						if (info.ExpiryDate == DateTime.MaxValue)
						{
							return info.ExpiryDate;
						}

						if (info.ExpiryDate > result)
						{
							result = info.ExpiryDate;
						}
					}		
				}		
				return result;
			}
		}


		/// <summary>
		/// Builds five check letters from the key. G = (sum of character codes % 6) + 1, so G is
		/// between 1 and 6. Each letter is a sum over all positions of products of shifted
		/// character values, reading partners G, 2G or 3G places ahead with wrap-around. The key
		/// must not be empty, because positions are taken modulo its length.
		/// </summary>
		private String CalcChecksum(String key)
		{
			System.Text.StringBuilder answer = new System.Text.StringBuilder();

			int [] Sgn = new int[5];
			int G = 0;
			int I = 0;
			int J = 0;
			int Gi = 0;

			G = 0;
			for (I = 0; I < key.Length; I++)
			{
				G = G + Convert.ToInt32(key[I]);
			}
			G = (G % 6) + 1; 

			for (I = 0; I < 5; I++)
			{
				Sgn[I] = 0;
				switch (I)
				{
					case 0:
						for (J = 0; J < key.Length; J++)
						{
							Sgn[I] = Sgn[I] + ((key[J]-19-J) * (key[(J+G) % key.Length]-5+2*J));
						}
						break;
					case 1:
						for (J = 0; J < key.Length; J++)
						{
							Sgn[I] = Sgn[I] + ((key[J]-17-J) * (key[(J+2*G) % key.Length]-7+2*J));
						}
						break;
					case 2:
						for (J = 0; J < key.Length; J++)
						{
							Sgn[I] = Sgn[I] + ((key[J]-11-J) * (key[(J+3*G) % key.Length]-21+2*J));
						}
						break;
					case 3:
						for (J = 0; J < key.Length; J++)
						{
							Sgn[I] = Sgn[I] + ((key[J]-15-J) * (key[(J+G) % key.Length]-31+2*J) * (key[(J+2*G) % key.Length]-1+3*J) );
						}
						break;
					case 4:
						for (J = 0; J < key.Length; J++)
						{
							Sgn[I] = Sgn[I] + ((key[J]-16-J) * (key[(J+2*G) % key.Length]-47+2*J) * (key[(J+3*G) % key.Length]-51+3*J) );
						}
						break;
				}
				// Folds the sum into a letter as ((s % 26) + s / 26) % 26 + 'A'. For s = 700: 700
				// % 26 = 24 and 700 / 26 = 26, then 50 % 26 = 24, giving 'Y'.
				Sgn[I] = Math.Abs(Sgn[I]);
				Gi = Sgn[I] / 26;
				Sgn[I] = Sgn[I] % 26;
				Sgn[I] = Sgn[I] + Gi;
				Sgn[I] = Sgn[I] % 26;
				Sgn[I] = Sgn[I] + 65; 
				answer.Append((char)Sgn[I]);

			}

			return answer.ToString();
		}


		/// <summary>
		/// Returns a new string with one character replaced; index must be inside val, or the array
		/// store throws IndexOutOfRangeException.
		/// </summary>
		private String ReplaceChar(String val, int index, char replace)
		{
			char [] c = val.ToCharArray();
			c[index] = replace;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(c);
			return sb.ToString();
		}


		/// <summary>
		/// Reads letters as base-26 digits with 'A' = 0, most significant first: "BAC" gives (1 ×
		/// 26 + 0) × 26 + 2 = 678.
		/// </summary>
		private int ConvertToInt(String val)
		{
			int result = 0;
			foreach(char c in val)
			{
				result *= MAX_NUMBER_OF_LETTERS;
				result += c - 65;
			}
			return result;
		}


		/// <summary>
		/// Maps ApplicationCode to the Constants service name used as the registry key; any code
		/// not listed falls through to the administration name.
		/// </summary>
		private string ApplicationName
		{
			get
			{
				switch (ApplicationCode)
				{
					case Constants.jetAArchKey: return Constants.servnameArchiver;
					case Constants.jetAFSKey: return Constants.servnameFSService;
					case Constants.jetAISKey: return Constants.servnameISService;
					case Constants.jetAVDKey: return Constants.servnameBDAVService;
					case Constants.jetAPSTKey: return Constants.servnamePSTService;

					case Constants.jetPPEKey:
					default: return Constants.servnameAdministration;
				}
			}
		}


		/// <summary>
		/// Opens ClassesRoot\&lt;ApplicationName&gt;\CLSID and reads its default value. It joins
		/// the characters at indexes 8, 6, 4 and 2, in that order, into a decimal day count added
		/// to CustomDateStart; digits '0','1','2','3' there give 123 days. Any failure is swallowed
		/// and the current time is returned, so that key's expiry is counted from now.
		/// </summary>
		private DateTime LocalEvaluationInstalled
		{
			get
			{
				DateTime val = DateTime.Now;
				try 
				{
					Microsoft.Win32.RegistryKey key;
					// OpenSubKey returns null for a missing key, so the next GetValue call throws
					// and the catch below supplies DateTime.Now.
					key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ApplicationName + "\\CLSID");
					DateTime CustomDateStart = LicenseInformation.CustomDateStart;
					String t = key.GetValue("").ToString();
					Int32 days = Convert.ToInt32(t.Substring(8, 1) + t.Substring(6, 1) + t.Substring(4, 1) + t.Substring(2, 1));
					TimeSpan fromLastStart = new TimeSpan(days, 0, 0, 0, 0);
					val = CustomDateStart.Add(fromLastStart);
					key.Close();
				}
				catch { }
				return val;
			}
		}
	}
}
