/*
 * Describes the fixed-width fields of a Taurus text exchange and reads and writes them. Each
 * element gets its width, implied decimals and alignment from its type. On output, values come
 * from fixed defaults, a FemaleAnimal, a milk recording or a feed type, and are scaled, cut and
 * padded to that width. On input, block classes read each element's trimmed Payload and store the
 * parsed values on the block's Female. Failures are raised as TaurusInputException, whose
 * TaurusInputError writes a "VF" line with a three-digit code and a 40-character description.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using Serilog;

using TELLETIA.Micro.Settings;
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
	/// <summary>
	/// One field of a record. The constructor fixes its layout from the type, the GetValue
	/// overloads build outgoing text, and the Parse and Is methods read an incoming Payload.
	/// </summary>
	public class TaurusElement
	{
		public TaurusElementType Type { get; set; }
		public TaurusElementFormat Format { get; set; }
		/// <summary>
		/// Field width in characters. Every string from FormatString and FormatValue is exactly
		/// this long.
		/// </summary>
		public int Length { get; set; }
		/// <summary>
		/// Number of implied decimal digits. A value of 1 means the digits carry tenths, so 12.3 is
		/// written as 123.
		/// </summary>
		public int Resolution { get; set; }
		/// <summary>
		/// Trimmed text of an incoming field. When set, the parameterless GetValue returns it
		/// instead of a generated default.
		/// </summary>
		public string Payload { get; set; }

		/// <summary>
		/// Every element starts as Numeric with no decimals. A type missing from the switch, such
		/// as the pregnancy-check types, keeps Length 0, so FormatString reduces any value for it
		/// to an empty string.
		/// </summary>
		public TaurusElement( TaurusElementType type )
		{
			this.Type = type;
			this.Resolution = 0;
			this.Format = TaurusElementFormat.Numeric;

			#region Get Element Type
			switch ( type )
			{
				case TaurusElementType.DesignationDataDictionary:
					this.Format = TaurusElementFormat.Aplhanumeric;
					this.Length = 8;
					break;

				case TaurusElementType.ErrorCode:
					this.Length = 3;
					break;

				case TaurusElementType.ErrorText:
					this.Length = 40;
					break;

				// This date stays Numeric (right-aligned), unlike FileDate and DateOfBirth. An
				// eight-character yyyyMMdd string fills the width either way.
				case TaurusElementType.CalvingDate:
					this.Length = 8;
					break;

				case TaurusElementType.DateOfInseminationOrMating:
					this.Length = 8;
					break;

				case TaurusElementType.GroupNumber:
					this.Length = 2;
					break;

				// Three digits with one implied decimal, so FormatValue accepts up to 99 before
				// scaling, and 12.3 kg is sent as 123.
				case TaurusElementType.MilkYieldInKg:
					this.Length = 3;
					this.Resolution = 1;
					break;

				case TaurusElementType.Temperature:
					this.Length = 3;
					this.Resolution = 1;
					break;

				case TaurusElementType.DateOfActualDryOff:
					this.Length = 8;
					break;

				case TaurusElementType.FileDate:
					this.Format = TaurusElementFormat.Date;
					this.Length = 8;
					break;

				case TaurusElementType.FileTime:
					this.Format = TaurusElementFormat.Time;
					this.Length = 6;
					break;

				case TaurusElementType.SystemStatus:
					this.Format = TaurusElementFormat.Aplhanumeric;
					this.Length = 1;
					break;

				case TaurusElementType.TransmitterName:
					this.Format = TaurusElementFormat.Aplhanumeric;
					this.Length = 24;
					break;

				case TaurusElementType.NameReceiver:
					this.Format = TaurusElementFormat.Aplhanumeric;
					this.Length = 24;
					break;

				case TaurusElementType.VersionNumberProduct:
					this.Format = TaurusElementFormat.Aplhanumeric;
					this.Length = 8;
					break;

				case TaurusElementType.DataDictionaryVersion:
					this.Format = TaurusElementFormat.Aplhanumeric;
					this.Length = 8;
					break;

				case TaurusElementType.ProcessComputerType:
					this.Format = TaurusElementFormat.Aplhanumeric;
					this.Length = 10;
					break;

				case TaurusElementType.DateOfBirth:
					this.Format = TaurusElementFormat.Date;
					this.Length = 8;
					break;

				case TaurusElementType.FeedingCycle:
					this.Length = 2;
					break;

				case TaurusElementType.FeedCycleStartTime:
					this.Length = 6;
					break;

				case TaurusElementType.MilkYieldCumulative:
					this.Length = 6;
					this.Resolution = 1;
					break;

				case TaurusElementType.MilkYieldDate:
					this.Length = 8;
					break;

				case TaurusElementType.AverageMilkingSpeed:
					this.Length = 3;
					this.Resolution = 1;
					break;

				case TaurusElementType.TwentyFourHourYield:
					this.Length = 3;
					this.Resolution = 1;
					break;

				case TaurusElementType.HeatDate:
					this.Length = 8;
					break;

				case TaurusElementType.ElectronicID:
					this.Length = 15;
					break;

				// Six digits with three implied decimals, so feed amounts up to 999 are sent in
				// thousandths.
				case TaurusElementType.FeedRation:
					this.Length = 6;
					this.Resolution = 3;
					break;

				case TaurusElementType.MaximumMilkingSpeed:
					this.Length = 3;
					this.Resolution = 1;
					break;

				case TaurusElementType.ResidualFeed:
					this.Length = 6;
					this.Resolution = 3;
					break;

				case TaurusElementType.MaxElectronicID:
					this.Length = 15;
					break;

				case TaurusElementType.MaxCowNumber:
					this.Length = 6;
					break;

				case TaurusElementType.MaxNumberOfCows:
					this.Length = 4;
					break;

				case TaurusElementType.MaxGroupNumber:
					this.Length = 2;
					break;

				case TaurusElementType.MaxNumberOfFeedTypes:
					this.Length = 1;
					break;

				case TaurusElementType.MaxFeedTypesParlor:
					this.Length = 1;
					break;

				case TaurusElementType.NewCowNumber:
					this.Length = 6;
					break;

				case TaurusElementType.NewElectronicID:
					this.Length = 15;
					break;

				case TaurusElementType.FeedAbsInParlor:
					this.Length = 6;
					this.Resolution = 3;
					break;

				case TaurusElementType.FeedProcInParlor:
					this.Length = 3;
					break;

				case TaurusElementType.FeedCumulative:
					this.Length = 8;
					this.Resolution = 3;
					break;

				case TaurusElementType.IncreaseOrDecreaseEndValue:
					this.Length = 6;
					this.Resolution = 3;
					break;

				case TaurusElementType.StepSize:
					this.Length = 6;
					this.Resolution = 3;
					break;

				case TaurusElementType.FeedTypeNumber:
					this.Length = 1;
					break;

				case TaurusElementType.ShortStallNumber:
					this.Length = 2;
					break;

				case TaurusElementType.DDNumberError:
					this.Length = 6;
					break;

				case TaurusElementType.StallNumber:
					this.Length = 4;
					break;

				case TaurusElementType.AttentionCode:
					this.Length = 2;
					break;

				case TaurusElementType.CowNumber:
					this.Length = 6;
					break;

				case TaurusElementType.LactationNumber:
					this.Length = 2;
					break;

				case TaurusElementType.CalculatedLactationProduct:
					this.Length = 6;
					this.Resolution = 1;
					break;

				case TaurusElementType.CodeSynchronization:
					this.Length = 1;
					break;

				case TaurusElementType.MilkYieldTime:
					this.Length = 6;
					break;
			}
			#endregion
		}

		/// <summary>
		/// Trim strips the padding that fills a fixed-width field, so "  12" is stored as "12". A
		/// null payload throws here.
		/// </summary>
		public TaurusElement( TaurusElementType type, string payload )
			: this( type )
		{
			this.Payload = payload.Trim();
		}

		/// <summary>
		/// Eight-digit type code, then a two-digit length and a one-digit resolution. For an enum
		/// value of 42 with Length 3 and Resolution 1 this gives 00000042031.
		/// </summary>
		public virtual string GetHeader()
		{
			return $"{(int) Type:D8}{Length:D2}{Resolution:D1}";
		}

		/// <summary>
		/// A field filled with '?' across its whole width. The input blocks treat a payload like
		/// this as an unknown value.
		/// </summary>
		public virtual string GetDumpValue()
		{
			return new String( '?', this.Length );
		}

		/// <summary>
		/// Values that do not depend on an animal. Any type without a case here throws unless a
		/// Payload was set.
		/// </summary>
		public virtual string GetValue()
		{
			string value;

			// If there is a payload set - return this instead of the formatted
			// generated values
			if ( this.Payload != null )
			{
				value = this.Payload;
			}
			else
			{
				switch ( Type )
				{
					case TaurusElementType.DesignationDataDictionary:
						// "DD" padded on the right to the eight-character width.
						value = "DD".PadRight( Length, ' ' );
						break;

					case TaurusElementType.FileDate:
						value = DateTime.Now.ToString( "yyyyMMdd" );
						break;

					case TaurusElementType.FileTime:
						value = DateTime.Now.ToString( "HHmmss" );
						break;

					case TaurusElementType.SystemStatus:
						value = "0";
						break;

					case TaurusElementType.TransmitterName:
						// A product name longer than 24 characters is cut by FormatString.
						value = Application.ProductName;
						break;

					case TaurusElementType.NameReceiver:
						// Becomes 24 spaces, because this type is Aplhanumeric and is padded on
						// the right.
						value = string.Empty;
						break;

					case TaurusElementType.VersionNumberProduct:
						// The installed version text is cut to its first eight characters by
						// FormatString.
						value = TELLETIA.Micro.PremiumServices.ProgramUpdateChecker.GetInstalledVersion().ToString();
						break;

					case TaurusElementType.DataDictionaryVersion:
						value = "STK 2.0";
						break;

					case TaurusElementType.ProcessComputerType:
						value = "Uni";
						break;

					case TaurusElementType.MaxElectronicID:
						value = "999999999999999";
						break;

					case TaurusElementType.MaxCowNumber:
						value = "999999";
						break;

					case TaurusElementType.MaxNumberOfCows:
						// MaxNumberOfCows has Length 4, so FormatString keeps only the first four
						// nines.
						value = "999999";
						break;

					case TaurusElementType.MaxGroupNumber:
						value = "99";
						break;

					case TaurusElementType.MaxNumberOfFeedTypes:
						value = "9";
						break;

					case TaurusElementType.MaxFeedTypesParlor:
						// Reports one in-parlour feed type when feeding is enabled in settings,
						// otherwise none.
						value = ( MicroSettings.Instance.EnableFeeding ) ? "1" : "0";
						break;

					case TaurusElementType.FeedingCycle:
						value = "24";
						break;

					case TaurusElementType.FeedCycleStartTime:
						value = "000000";
						break;

					default:
						throw new NotSupportedException( "Error: Value must be implemented in enternal processing." );
				}
			}

			return FormatString( value );
		}

		/// <summary>
		/// Per-animal fields for general cow lines. Numbers go through FormatValue, which already
		/// returns a full-width string, and the final FormatString leaves that unchanged.
		/// </summary>
		public virtual string GetValue( FemaleAnimal female )
		{
			string value;

			switch ( Type )
			{
				case TaurusElementType.CowNumber:
					value = female.BrandNumber;
					break;

				case TaurusElementType.ElectronicID:
					// Keeps the rightmost Length (15) characters of the tag, dropping any leading
					// part; a shorter tag is sent whole.
					value = female.TagCode.Substring( Math.Max( 0, female.TagCode.Length - this.Length ) );
					break;

				case TaurusElementType.GroupNumber:
					value = FormatValue( female.Group.Number );
					break;

				case TaurusElementType.DateOfBirth:
					value = female.BirthDate.ToString( "yyyyMMdd" );
					break;

				case TaurusElementType.CalvingDate:
					value = female.CalvingDate.ToString( "yyyyMMdd" );
					break;

				case TaurusElementType.DateOfInseminationOrMating:
					value = female.ServedDate.ToString( "yyyyMMdd" );
					break;

				case TaurusElementType.DateOfActualDryOff:
					value = female.DryDate.ToString( "yyyyMMdd" );
					break;

				case TaurusElementType.HeatDate:
					value = female.CurrentHeatCycle.ToString( "yyyyMMdd" );
					break;

				case TaurusElementType.LactationNumber:
					// LactationNumber is two digits wide, so a lactation above 99 is sent as "??".
					value = FormatValue( female.LactationNumber );
					break;

				default:
					throw new NotSupportedException( "Error: Value not supported for this type (GeneralCow, FeedPerCow)." );
			}

			return FormatString( value );
		}

		/// <summary>
		/// Fields of one milk-yield line, built from the animal and one of its recordings.
		/// </summary>
		public virtual string GetValue( FemaleAnimal female, LactationCurveDataItem record )
		{
			string value;

			switch ( Type )
			{
				case TaurusElementType.CowNumber:
					value = female.BrandNumber;
					break;

				case TaurusElementType.MilkYieldDate:
					value = record.StartTimeStamp.ToString( "yyyyMMdd" );
					break;

				case TaurusElementType.MilkYieldTime:
					value = record.StartTimeStamp.ToString( "HHmmss" );
					break;

				case TaurusElementType.MilkYieldInKg:
					value = FormatValue( record.Value );
					break;

				case TaurusElementType.MilkYieldCumulative:
					// The same call as TwentyFourHourYield, but with DateTime.MinValue where that
					// case passes the time one day earlier. This total is therefore not limited to
					// the last day. Up to 99999.9 kg fits the six-digit, one-decimal field.
					value = FormatValue( female.MilkRecordings.GetTotalMilkYield( record.StartTimeStamp, DateTime.MinValue ) );
					break;

				case TaurusElementType.Temperature:
					throw new NotSupportedException( "Error: Data point not currently supported." );

				case TaurusElementType.MaximumMilkingSpeed:
					throw new NotSupportedException( "Error: Data point not currently supported." );

				case TaurusElementType.AverageMilkingSpeed:
					// Kilograms per minute with one decimal, so 12 kg over 6 minutes gives 2.0,
					// which is sent as " 20". A zero milking length gives infinity or NaN, both of
					// which fail the range check and produce "???".
					value = FormatValue( (float) ( record.Value / record.MilkingLength.TotalMinutes ) );
					break;

				case TaurusElementType.StallNumber:
					// A stall name containing a non-digit is read as a number followed by a side
					// letter. L, R and C become the prefixes 1, 2 and 3; any other last character
					// gives no prefix. The number part is left-padded to two digits, so "5L"
					// becomes "105" and is sent as " 105".
					if( record.StallNumber.Any(x => !Char.IsDigit(x) ) )
					{
						string prefix = string.Empty;
						char lrc = Char.ToUpper( record.StallNumber[record.StallNumber.Length - 1] );

						// @MARK: No standard to determine side
						if ( lrc == 'L' ) prefix = "1";
						else if ( lrc == 'R' ) prefix = "2";
						else if ( lrc == 'C' ) prefix = "3";

						value = prefix + record.StallNumber.Substring( 0, record.StallNumber.Length - 1 ).PadLeft( 2, '0' );
					}
					else
					{
						value = record.StallNumber;
					}
					break;

				case TaurusElementType.ShortStallNumber:
					// A stall name containing any letter is reported as stall 0 in the short
					// field. An all-digit name longer than two characters keeps only its first two
					// digits after FormatString.
					if ( record.StallNumber.Any( x => !Char.IsDigit( x ) ) )
					{
						value = "0";
					}
					else
					{
						value = record.StallNumber;
					}
					break;

				case TaurusElementType.TwentyFourHourYield:
					// Sums the yield from one day before this recording's start up to that start.
					value = FormatValue( female.MilkRecordings.GetTotalMilkYield( record.StartTimeStamp, record.StartTimeStamp.Subtract(new TimeSpan(1, 0, 0, 0))) );
					break;

				case TaurusElementType.ElectronicID:
					value = female.TagCode.Substring( Math.Max( 0, female.TagCode.Length - this.Length ) );
					break;

				default:
					throw new NotSupportedException( "Error: Value not supported for this type (MilkYieldPerCow)." );
			}

			return FormatString( value );
		}

		/// <summary>
		/// Fields of one feed line for the given feed type. Ration, residual and cumulative values
		/// are taken from the matching in-parlour or out-of-parlour property. Any other feed type
		/// throws for those three fields. The parlour-only and adjustment fields are sent as zero.
		/// </summary>
		public virtual string GetValue( FemaleAnimal female, TaurusFeedType type )
		{
			string value;

			switch ( Type )
			{
				case TaurusElementType.CowNumber:
					value = female.BrandNumber;
					break;

				case TaurusElementType.ElectronicID:
					value = female.TagCode.Substring( Math.Max( 0, female.TagCode.Length - this.Length ) );
					break;

				case TaurusElementType.FeedTypeNumber:
					// The field is one digit wide, so a feed type whose value is above 9 is sent
					// as "?".
					value = FormatValue( (int) type );
					break;

				case TaurusElementType.FeedRation:
					if ( type == TaurusFeedType.InParlour )
					{
						value = FormatValue( female.InParlourFeed );
					}
					else if ( type == TaurusFeedType.OutOfParlourFeedA )
					{
						value = FormatValue( female.OutOfParlourFeed.FeedA );
					}
					else if ( type == TaurusFeedType.OutOfParlourFeedB )
					{
						value = FormatValue( female.OutOfParlourFeed.FeedB );
					}
					else
					{
						throw new NotSupportedException( "Error: Data point not currently supported." );
					}
					break;

				case TaurusElementType.ResidualFeed:
					if ( type == TaurusFeedType.InParlour )
					{
						// In-parlour feed has no residual value, so zero is sent.
						value = FormatValue( 0f );
					}
					else if ( type == TaurusFeedType.OutOfParlourFeedA )
					{
						value = FormatValue( female.OutOfParlourFeed.UneatenFeedA );
					}
					else if ( type == TaurusFeedType.OutOfParlourFeedB )
					{
						value = FormatValue( female.OutOfParlourFeed.UneatenFeedB );
					}
					else
					{
						throw new NotSupportedException( "Error: Data point not currently supported." );
					}
					break;

				case TaurusElementType.FeedCumulative:
					if ( type == TaurusFeedType.InParlour )
					{
						value = FormatValue( female.TotalInParlourFeed );
					}
					else if ( type == TaurusFeedType.OutOfParlourFeedA )
					{
						value = FormatValue( female.OutOfParlourFeed.TotalFeedA );
					}
					else if ( type == TaurusFeedType.OutOfParlourFeedB )
					{
						value = FormatValue( female.OutOfParlourFeed.TotalFeedB );
					}
					else
					{
						throw new NotSupportedException( "Error: Data point not currently supported." );
					}
					break;

				case TaurusElementType.FeedAbsInParlor:
					if ( type == TaurusFeedType.InParlour )
					{
						value = FormatValue( female.InParlourFeed );
					}
					else
					{
						value = FormatValue( 0f );
					}
					break;

				case TaurusElementType.FeedProcInParlor:
					value = FormatValue( 0 );
					break;

				case TaurusElementType.IncreaseOrDecreaseEndValue:
					value = FormatValue( 0f );
					break;

				case TaurusElementType.StepSize:
					value = FormatValue( 0f );
					break;

				default:
					throw new NotSupportedException( "Error: Value not supported for this type (FeedPerCow)." );
			}

			return FormatString( value );
		}

		/// <summary>
		/// Scales a decimal value to the implied-decimal integer digits. Zero is returned before
		/// the range check.
		/// </summary>
		public virtual string FormatValue( float value )
		{
			// If its empty - send a zero to the finalising FormatString method
			if( value == 0 )
				return FormatString("0");

			// The largest allowed whole part. For Length 6 and Resolution 3 it is 10^3 - 1 = 999,
			// so 999.5 is rejected.
			float max = (float) ( Math.Pow( 10, ( Length - Resolution ) ) - 1 );

			if( value <= max)
			{
				// Scales to an implied decimal point, so 12.5 with resolution 3 becomes 12500 and
				// is sent as " 12500". Values above max are sent as '?' fill instead.
				value *= (float) Math.Pow( 10, Resolution );
				return FormatString( value.ToString( "F0" ) );
			}

			return new String( '?', this.Length );
		}

		/// <summary>
		/// Integer variant. Resolution is ignored, so no scaling happens.
		/// </summary>
		public virtual string FormatValue( int value )
		{
			// Integers have no decimals, so the limit is 10^Length - 1. For example, a GroupNumber
			// of length 2 is sent as digits up to 99.
			int max = (int) ( Math.Pow( 10, Length ) - 1 );

			if ( value <= max)
			{
				return FormatString( value.ToString() );
			}

			return new String( '?', this.Length );
		}

		/// <summary>
		/// Cuts to the leftmost Length characters, then aligns the value. Aplhanumeric fields pad
		/// on the right, so "DD" becomes "DD      ". All other formats pad on the left, so "12" in
		/// a four-wide field becomes "  12".
		/// </summary>
		public virtual string FormatString( string value )
		{
			if ( value.Length > Length )
			{
				value = value.Substring( 0, Length );
			}
			if ( this.Format == TaurusElementFormat.Aplhanumeric )
			{
				return value.PadRight( this.Length, ' ' );
			}
			else
			{
				return value.PadLeft( this.Length, ' ' );
			}
		}

		/// <summary>
		/// An empty Payload counts as numeric, because All is true for no characters.
		/// </summary>
		public bool IsNumeric()
		{
			return Payload.All( x => Char.IsDigit( x ) );
		}

		/// <summary>
		/// Any inner space or punctuation makes this false. Outer spaces were already removed by
		/// the constructor.
		/// </summary>
		public bool IsString()
		{
			return Payload.All( x => Char.IsLetterOrDigit( x ) );
		}

		/// <summary>
		/// Reverses FormatValue's scaling, so "12500" with Resolution 3 reads as 12.5. Text that
		/// does not parse, such as a '?' fill, yields 0. Parsing follows the current culture.
		/// </summary>
		public float ParseFloat()
		{
			float val;

			if ( float.TryParse( Payload, out val ) )
			{
				if ( Resolution > 0 )
				{
					val /= (float) Math.Pow( 10, Resolution );
				}
			}

			return val;
		}

		/// <summary>
		/// Returns 0 both for "0" and for text that does not parse, so the two cannot be told
		/// apart.
		/// </summary>
		public int ParseInt()
		{
			int val;
			int.TryParse( Payload, out val );
			return val;
		}
	}

	/// <summary>
	/// One rejected input. It holds the error code and the text of the block it came from.
	/// </summary>
	public class TaurusInputError
	{
		public TaurusErrorType Error { get; set; }
		public string Block { get; set; }

		public TaurusInputError( TaurusErrorType error, string block )
		{
			this.Error = error;
			this.Block = block;
		}

		/// <summary>
		/// Maps each code to the text sent back. Codes without a case get the default text.
		/// </summary>
		public string Description
		{
			get
			{
				switch ( this.Error )
				{
					case TaurusErrorType.ErrorInDDNumber:
						return "Error in DD-number";
					case TaurusErrorType.DDNumberNotYetDefined:
						return "DD-number not yet defined";
					case TaurusErrorType.ErrorInVersionNumberDD:
						return "Different data dictionaries";
					case TaurusErrorType.DateDoesNotExist:
						return "Date does not exist";
					case TaurusErrorType.IncorrectPassword:
						return "Incorrect password";
					case TaurusErrorType.PrematureEOF:
						return "File not complete, part missing";
					case TaurusErrorType.GeneralTransmissionError:
						return "General transmission error";
					case TaurusErrorType.NoConnectionWithProcessComputer:
						return "No connection with process computer";
					case TaurusErrorType.IllegalLineType:
						return "Illegal line type";
					case TaurusErrorType.IllegalStatusCharacter:
						return "Illegal status character";
					case TaurusErrorType.EventNumberUnknown:
						return "Unknown event number";
					case TaurusErrorType.IncorrectFormat:
						return "Incorrect format";
					case TaurusErrorType.ValueBeyondRange:
						return "Value beyond range";
					case TaurusErrorType.IncorrectEventSequence:
						return "Incorrect event sequence";
					case TaurusErrorType.IncorrectSequenceLineTypes:
						return "Incorrect sequence line types";
					case TaurusErrorType.MandatoryEventMissing:
						return "Mandatory event missing";
					case TaurusErrorType.ValueMissing:
						return "Value missing";
					case TaurusErrorType.GeneralError:
						return "General error";
					default:
						return "Uknown error";
				}
			}
		}

		/// <summary>
		/// Writes "VF", the block text, the code as three digits (matching ErrorCode's width), and
		/// the description padded to ErrorText's 40 characters. PadRight never shortens, and every
		/// description listed is shorter than 40.
		/// </summary>
		public void WriteError( System.IO.StreamWriter writer )
		{
			writer.WriteLine( $"VF{this.Block}{(int) this.Error:D3}{this.Description.PadRight( 40, ' ' )}" );
		}
	}

	/// <summary>
	/// Collects input errors. HasErrors becomes true as soon as one is added.
	/// </summary>
	public class TaurusInputErrorBlock : TaurusBlock
	{
		public bool HasErrors { get { return Errors.Any(); } }
		public List<TaurusInputError> Errors { get; set; } = new List<TaurusInputError>();

		public TaurusInputErrorBlock()
		{
		}
	}

	/// <summary>
	/// Carries a TaurusInputError out of block processing. Each throw site here passes the failing
	/// block's Payload as the block text. Fatal is false unless set.
	/// </summary>
	public class TaurusInputException : Exception
	{
		public TaurusInputError Error { get; protected set; }

		// If severity is Error, should the operation abort?
		public bool Fatal { get; set; }

		public TaurusInputException( TaurusErrorType error, string block )
		{
			this.Error = new TaurusInputError( error, block );
		}
	}

	public class TaurusInputFeedBlock : TaurusBlock
	{
		/// <summary>
		/// The feed type this block works on, set by BeginProcessInput. ProcessInput does nothing
		/// while it equals None.
		/// </summary>
		TaurusFeedType FeedType;

		public TaurusInputFeedBlock( AnimalCollection animals )
			: base()
		{
			this.Animals = animals;
		}

		/// <summary>
		/// After the base step succeeds, takes the first FeedTypeNumber element and returns true
		/// once its value is a defined TaurusFeedType. Returns false if the base fails or no such
		/// element exists. Throws IncorrectFormat for text that does not parse or an undefined
		/// number.
		/// </summary>
		public override bool BeginProcessInput()
		{
			if ( base.BeginProcessInput() )
			{
				foreach ( var e in Elements )
				{
					// Lets get what type of feed were carrying out operations on
					if ( e.Type == TaurusElementType.FeedTypeNumber )
					{
						int value;

						if ( !int.TryParse( e.Payload, out value ) )
						{
							Log.Error( "The FeedTypeNumber value " + e.Payload + " could not be parsed" );
							throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
						}

						if( !Enum.IsDefined( typeof( TaurusFeedType ), value ) )
						{
							Log.Error( "The FeedTypeNumber value " + e.Payload + " was unknown" );
							throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
						}

						FeedType = (TaurusFeedType) value;
						return true;
					}
				}
			}

			return false;
		}

		public override bool ProcessInput()
		{
			// You need a animal dunno...
			if ( this.Female != null && this.FeedType != TaurusFeedType.None )
			{
				foreach ( var e in this.Elements )
				{
					// Compares against a '?' fill of the element's width. For a type with Length 0
					// the fill is empty, so only an empty payload is treated as unknown.
					if ( e.Payload == new String( '?', e.Length ) )
					{
						Log.Warning( $"The element {e.Type} payload is unknown: {e.Payload}" );
					}
					else
					{
						switch ( e.Type )
						{
							case TaurusElementType.FeedAbsInParlor:
								break;

							case TaurusElementType.FeedProcInParlor:
								break;

							case TaurusElementType.IncreaseOrDecreaseEndValue:
								break;
							case TaurusElementType.StepSize:
								break;

							case TaurusElementType.FeedTypeNumber:
								break;

							case TaurusElementType.CowNumber:
								break;

							case TaurusElementType.FeedRation:
								// ParseFloat removes the three implied decimals, so "12500" is
								// stored as 12.5.
								var feed = e.ParseFloat();

								if ( FeedType == TaurusFeedType.InParlour )
								{
									Female.InParlourFeed = feed;
								}
								else if ( FeedType == TaurusFeedType.OutOfParlourFeedA )
								{
									Female.OutOfParlourFeed.FeedA = feed;
								}
								else if ( FeedType == TaurusFeedType.OutOfParlourFeedB )
								{
									Female.OutOfParlourFeed.FeedB = feed;
								}
								else
								{
									// For feed types other than the three listed, the parsed
									// ration is not stored.
									break;
								}

								break;

							case TaurusElementType.FeedCumulative:
							// Cumulative feed is reported but not stored, and is logged like any
							// unlisted type.
							default:
								Log.Warning( $"The TaurusElementType type ({e.Type}) is not suported for FeedCow blocks" );
								break;
						}
					}
				}
			}

			// Returns true even when there is no animal or no feed type, so nothing is updated.
			return true;
		}
	}

	/// <summary>
	/// Applies a general cow line to the block's Female: group, five dates and lactation number.
	/// Identifiers and the pregnancy fields are accepted without change.
	/// </summary>
	public class TaurusInputGeneralCowBlock : TaurusBlock
	{
		public TaurusInputGeneralCowBlock( AnimalCollection animals )
			: base()
		{
			this.Animals = animals;
		}

		public override bool ProcessInput()
		{
			// You need a animal dunno...
			if( Female != null)
			{
				foreach ( var e in Elements )
				{
					if ( e.Payload == new String('?', e.Length ) )
					{
						Log.Warning( $"The element {e.Type} payload is unknown: {e.Payload}" );
					}
					else
					{
						switch ( e.Type )
						{
							case TaurusElementType.ElectronicID:
								break;

							case TaurusElementType.CowNumber:
								break;

							case TaurusElementType.GroupNumber:
								int group;

								// A group number that parses but is not in GroupCollection leaves
								// the animal's group unchanged, without an error.
								if ( int.TryParse( e.Payload, out group ) )
								{
									int target = GroupCollection.Instance.IndexOf( group );

									if ( target == -1 )
										break;

									Female.Group = GroupCollection.Instance[target];
								}
								else
								{
									Log.Error( "The GroupNumber element is of the wrong format value " + e.Payload );
									throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
								}
								break;

							case TaurusElementType.DateOfBirth:
								DateTime birth;

								// Dates must be exactly eight yyyyMMdd digits. An impossible day,
								// such as the 30th of February, fails the parse and raises
								// IncorrectFormat.
								if ( DateTime.TryParseExact( e.Payload, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out birth ) )
								{
									Female.BirthDate = birth;
								}
								else
								{
									Log.Error( "The DateOfBirth element is of the wrong format should be (yyyyMMdd) value " + e.Payload );
									throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
								}
								break;

							case TaurusElementType.CalvingDate:
								DateTime clv;

								if ( DateTime.TryParseExact( e.Payload, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out clv ) )
								{
									Female.CalvingDate = clv;
								}
								else
								{
									Log.Error( "The CalvingDate element is of the wrong format should be (yyyyMMdd) value " + e.Payload );
									throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
								}
								break;

							case TaurusElementType.DateOfInseminationOrMating:
								DateTime mt;

								if ( DateTime.TryParseExact( e.Payload, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out mt ) )
								{
									Female.ServedDate = mt;
								}
								else
								{
									Log.Error( "The DateOfInseminationOrMating element is of the wrong format should be (yyyyMMdd) value " + e.Payload );
									throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
								}
								break;

							case TaurusElementType.DateOfActualDryOff:
								DateTime dry;

								if ( DateTime.TryParseExact( e.Payload, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out dry ) )
								{
									Female.DryDate = dry;
								}
								else
								{
									Log.Error( "The DateOfActualDryOff element is of the wrong format should be (yyyyMMdd) value " + e.Payload );
									throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
								}
								break;

							case TaurusElementType.HeatDate:
								DateTime heatDate;

								if ( DateTime.TryParseExact( e.Payload, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out heatDate ) )
								{
									Female.CurrentHeatCycle = heatDate;
								}
								else
								{
									Log.Error( "The HeatDate element is of the wrong format should be (yyyyMMdd) value " + e.Payload );
									throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
								}
								break;

							case TaurusElementType.PregnancyCheckResult:
								break;

							case TaurusElementType.PregnancyCheckDate:
								break;

							case TaurusElementType.LactationNumber:
								int lac;

								if ( int.TryParse( e.Payload, out lac ) )
								{
									Female.LactationNumber = lac;
								}
								else
								{
									Log.Error( "The LactationNumber element is of the wrong format value " + e.Payload );
									throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
								}
								break;

							default:
								Log.Warning( $"The TaurusElementType type ({e.Type}) is not suported for GeneralCow blocks" );
								break;
						}
					}
				}

				return true;
			}

			// False tells the caller that no animal was available to update.
			return false;
		}
	}

	/// <summary>
	/// Checks an alert line. Only AttentionCode and CowNumber are accepted, and neither is stored.
	/// Any other element type raises IncorrectFormat.
	/// </summary>
	public class TaurusInputAlertBlock : TaurusBlock
	{
		public TaurusInputAlertBlock( AnimalCollection animals )
			: base()
		{
			this.Animals = animals;
		}

		public override bool ProcessInput()
		{
			// You need a animal dunno...
			if ( Female != null )
			{
				foreach ( var e in Elements )
				{
					if ( e.Payload == new String( '?', e.Length ) )
					{
						Log.Warning( $"The element {e.Type} payload is unknown: {e.Payload}" );
					}
					else
					{
						switch ( e.Type )
						{
							case TaurusElementType.AttentionCode:
								break;

							case TaurusElementType.CowNumber:
								break;

							default:
								Log.Error( $"The TaurusElementType type ({e.Type}) is not suported for Alert blocks" );
								throw new TaurusInputException( TaurusErrorType.IncorrectFormat, this.Payload );
						}
					}
				}
			}

			// Returns true whether or not an animal was found.
			return true;
		}
	}
}
