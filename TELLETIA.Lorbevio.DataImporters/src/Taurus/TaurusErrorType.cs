namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Error types as defined by the Taurus Standard Link 2.0 protocol.
    /// </summary>
    public enum TaurusErrorType
    {
        /// <summary>
        /// Representing "Error in DD-number".
        /// </summary>
        ErrorInDDNumber = 9,

        /// <summary>
        /// Representing "DD-number not yet defined in Standard Link".
        /// </summary>
        DDNumberNotYetDefined = 11,

        /// <summary>
        /// Representing "Error in version number of DD".
        /// </summary>
        ErrorInVersionNumberDD = 23,

        /// <summary>
        /// Representing "Value is not a valid date".
        /// </summary>
        DateDoesNotExist = 75,

        /// <summary>
        /// Representing "Password is incorrect".
        /// </summary>
        IncorrectPassword = 86,

        /// <summary>
        /// Representing "No End Of File received".
        /// </summary>
        PrematureEOF = 87,

        /// <summary>
        /// Representing "General transmission error or connection lost".
        /// </summary>
        GeneralTransmissionError = 90,

        /// <summary>
        /// Representing "Connection with Process Computer is not yet established".
        /// </summary>
        NoConnectionWithProcessComputer = 91,

        /// <summary>
        /// Representing "Received line type is illegal".
        /// </summary>
        IllegalLineType = 92,

        /// <summary>
        /// Representing "Illegal status character used".
        /// </summary>
        IllegalStatusCharacter = 93,

        /// <summary>
        /// Representing "Event number received is not defined in the Definition part".
        /// </summary>
        EventNumberUnknown = 102,

        /// <summary>
        /// Representing "Received value is in incorrect format".
        /// </summary>
        IncorrectFormat = 103,

        /// <summary>
        /// Representing "Received value is out of range".
        /// </summary>
        ValueBeyondRange = 104,

        /// <summary>
        /// Representing "Incorrect event number sequence".
        /// </summary>
        IncorrectEventSequence = 105,

        /// <summary>
        /// Representing "Incorrect sequence of line types used".
        /// </summary>
        IncorrectSequenceLineTypes = 106,

        /// <summary>
        /// Representing "Mandatory event number is missing".
        /// </summary>
        MandatoryEventMissing = 107,

        /// <summary>
        /// Representing "it was expected that one of the Elements 'Cow number', 'Electronic ID or 'Stall number' was defined in that Data Block".
        /// Not for updated software versions.
        /// 
        /// Representing "Value is missing".
        /// </summary>
        ValueMissing = 108,

        /// <summary>
        /// Representing "General error".
        /// </summary>
        GeneralError = 999
    }
}
