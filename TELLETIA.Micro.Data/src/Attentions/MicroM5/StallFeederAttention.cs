/*
 * Stall attention shown as critical for a fault reported on a feeder output. Description first
 * turns FeederError into a localized detail message. It then wraps that message in a header text
 * together with the stall number and feeder group. FeederError, BoardNumber and FeederGroup are
 * written before the base entries, and the private constructor reads them back in the same order
 * after the base constructor has restored its part. Because all three reads share one try, the
 * first missing entry leaves that field and every later one at its default.
 */
using System;
using System.Runtime.Serialization;
using TELLETIA.Localization;

namespace TELLETIA.Micro.Data.Attentions.MicroM5
{
    [Serializable]
    public class StallFeederAttention : StallAttentionBase, ISerializable
    {
        public FeederErrorType FeederError { get; set; }

        public int BoardNumber { get; set; }

        public char FeederGroup { get; set; }

        public StallFeederAttention()
        {
        }

        public override AttentionImageIndex ImageIndex => AttentionImageIndex.Critical;

        /// <summary>
        /// Uses the general pattern "G", the current culture's short date plus long time.
        /// </summary>
        public override string TimeStampString => TimeStamp.ToString("G");

        public override string Description
        {
            get
            {
                // msg holds only the detail line; the header around it is added after the switch.
                string msg;

                // Each named error maps to the key "OutOfParlourAttention_FeederOutputError_" plus
                // the member name; a new enum member without a case here falls through to the
                // unknown-error text.
                switch (FeederError)
                {
                    // NoError still produces a detail message; the switch never suppresses the
                    // attention.
                    case FeederErrorType.NoError:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_NoError");
                        break;

                    case FeederErrorType.DriverUnderVoltage:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_DriverUnderVoltage");
                        break;

                    case FeederErrorType.ShortToBatAtOut1AndOut2:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToBatAtOut1AndOut2");
                        break;

                    case FeederErrorType.ShortToGndOut1BatAtOut2:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToGndOut1BatAtOut2");
                        break;

                    case FeederErrorType.ShortToBatAtOut2:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToBatAtOut2");
                        break;

                    case FeederErrorType.ShortToBAtOut1GndAtOut2:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToBAtOut1GndAtOut2");
                        break;

                    case FeederErrorType.ShortToGndAtOut1Out2:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToGndAtOut1Out2");
                        break;

                    case FeederErrorType.ShortToGndAtOut2:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToGndAtOut2");
                        break;

                    case FeederErrorType.OpenLoad:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_OpenLoad");
                        break;

                    case FeederErrorType.ShortToBatAtOut1:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToBatAtOut1");
                        break;

                    case FeederErrorType.ShortToGndAtOut1:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_ShortToGndAtOut1");
                        break;

                    case FeederErrorType.MotorContinuouslyRunning:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_MotorContinuouslyRunning");
                        break;

                    case FeederErrorType.MotorFailedToMoveOffParkingRing:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_MotorFailedToMoveOffParkingRing");
                        break;

                    case FeederErrorType.MotorFailedToReturnToParkingRing:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_MotorFailedToReturnToParkingRing");
                        break;

                    case FeederErrorType.DriverOverTemp:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_DriverOverTemp");
                        break;

                    case FeederErrorType.DriverCommsError:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_DriverCommsError");
                        break;

                    // Any value not listed, such as an integer cast to FeederErrorType outside the
                    // named members, gets the generic unknown-error text.
                    default:
                        msg = LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_UnknownError");
                        break;
                }

                // The header resource receives StallNumber as {0}, FeederGroup as {1} and the
                // detail message as {2}.
                return LocaleManager.GetUIString("OutOfParlourAttention_FeederOutputError_Header", StallNumber, FeederGroup, msg);
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The typed overload records the declared enum type, matching the GetValue call with
            // typeof(FeederErrorType) on the read side.
            info.AddValue(nameof(FeederError), FeederError, typeof(FeederErrorType));
            info.AddValue(nameof(BoardNumber), BoardNumber);
            info.AddValue(nameof(FeederGroup), FeederGroup);

            // Base entries go into the same SerializationInfo after this class's own; key names
            // come from nameof, so renaming a property renames its entry.
            base.GetObjectData(info, context);
        }

        private StallFeederAttention(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                // GetValue returns a boxed object, which is unboxed to the enum here.
                FeederError = (FeederErrorType)info.GetValue(nameof(FeederError), typeof(FeederErrorType));
                BoardNumber = info.GetInt32(nameof(BoardNumber));
                FeederGroup = info.GetChar(nameof(FeederGroup));
            }
            catch
            {
            }
        }
    }
}
