using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Framing style; Serial and Network index InstructionGenerator.ProtocolIds/ProtocolStxs.
    /// FF (Both) makes ReadId send the serial and the network probe at once.
    /// </summary>
    public enum ProtocolStyle
    {
        Unknown = 0,
        Serial = 1,
        Network = 2,
        FF = 3,
        Both = FF,
    }

    /// <summary>
    /// Channel mode, one hex digit of SM and of the channel settings. WriteMode sends '0' for Run
    /// and '1' for Learn.
    /// </summary>
    public enum Mode
    {
        Run = 0,
        Learn = 1,
        NoLearn = 2,
        ShutDown = 3,
        LearnFail = 4,
        Off = 5,
    }

    /// <summary>
    /// One hex digit of the ID reply. The code treats its names as two styles: HR/VR regions and
    /// Region 1/Region 2.
    /// </summary>
    public enum AnalysisStyle
    {
        VR_HR_PEAK = 0,
        R1_R2_Peak = 1,
        Profile = 2,
        AFact_R2 = VR_HR_PEAK,
        LE1_LE2 = VR_HR_PEAK,
        SumPeak = VR_HR_PEAK,
        Area = VR_HR_PEAK,
        Reg1Reg2 = R1_R2_Peak,
        Region = R1_R2_Peak,
    }

    /// <summary>
    /// Two hex digits of the ID reply. Boards 1, 2, 5 and 9 are 2100s; board 5 is the CFM1000.
    /// </summary>
    public enum BoardId
    {
        Unknown = 0,
        NT_35089_01 = 1,
        NT_35089_02 = 2,
        NT_35089_04 = 4,
        NT_35089_05 = 5,
        NT_35089_09 = 9,
        Cfm1000 = NT_35089_05,
        Cfm1500 = 0x20,
    }

    public enum SettingsType
    {
        Channel,
        Device,
        Hardware,
        Input,
        Output,
        Calibrate,
    }

    [Flags]
    public enum GrossAnalysis
    {
        None = 0,
        Peak = 1,
        Area = 2,
        AreaFactor = 4,
        HR = Area,
        VR = AreaFactor,
        Reg1 = Area,
        Reg2 = AreaFactor,
    }

    [Flags]
    public enum SigmaAnalysis
    {
        None = 0,
        Peak = 1,
        Area = 2,
        AreaFactor = 4,
    }

    /// <summary>
    /// Failure bits of a curve: gross bits below sigma bits below high insulation, so
    /// Status_Sigma and Status_Insul split them by value.
    /// </summary>
    [Flags]
    public enum TestResult : ushort
    {
        None = 0,
        Normal = 0,
        Good = 0,
        TEST_RESULT_GOOD = 0,
        [Key("TR_GrossPeakUT")] GrossPeakUT = 0x0001,
        [Key("TR_GrossPeakLT")] GrossPeakLT = 0x0002,
        [Key("TR_GrossHRegionUT")] GrossHRegionUT = 0x0004,
        [Key("TR_GrossHRegionLT")] GrossHRegionLT = 0x0008,
        [Key("TR_GrossVRegionUT")] GrossVRegionUT = 0x0010,
        [Key("TR_GrossVRegionLT")] GrossVRegionLT = 0x0020,
        [Key("TR_SigmaPeakUT")] SigmaPeakUT = 0x0040,
        [Key("TR_SigmaPeakLT")] SigmaPeakLT = 0x0080,
        [Key("TR_SigmaHRegionUT")] SigmaHRegionUT = 0x0100,
        [Key("TR_SigmaHRegionLT")] SigmaHRegionLT = 0x0200,
        [Key("TR_SigmaVRegionUT")] SigmaVRegionUT = 0x0400,
        [Key("TR_SigmaVRegionLT")] SigmaVRegionLT = 0x0800,
        [Key("TR_HighInsulation")] HighInsulation = 0x1000,
        [Key("TR_SigmaPeakUT")] Status_Sigma = SigmaPeakUT,
        [Key("TR_HighInsulation")] Status_Insul = HighInsulation,
        [Key("TR_GrossUT")] GrossUT = GrossPeakUT | GrossHRegionUT | GrossVRegionUT,
        [Key("TR_GrossLT")] GrossLT = GrossPeakLT | GrossHRegionLT | GrossVRegionLT,
        [Key("TR_SigmaUT")] SigmaUT = SigmaPeakUT | SigmaHRegionUT | SigmaVRegionUT,
        [Key("TR_SigmaLT")] SigmaLT = SigmaPeakLT | SigmaHRegionLT | SigmaVRegionLT,
    }

    /// <summary>
    /// The TestResult bits worded for the Region 1/Region 2 analysis style.
    /// </summary>
    [Flags]
    public enum TestResultRegions : ushort
    {
        None = 0,
        [Key("TR_GrossPeakUT")] GrossPeakUT = 0x0001,
        [Key("TR_GrossPeakLT")] GrossPeakLT = 0x0002,
        [Key("TR_GrossRegion2UT")] GrossHRegionUT = 0x0004,
        [Key("TR_GrossRegion2LT")] GrossHRegionLT = 0x0008,
        [Key("TR_GrossRegion1UT")] GrossVRegionUT = 0x0010,
        [Key("TR_GrossRegion1LT")] GrossVRegionLT = 0x0020,
        [Key("TR_SigmaPeakUT")] SigmaPeakUT = 0x0040,
        [Key("TR_SigmaPeakLT")] SigmaPeakLT = 0x0080,
        [Key("TR_SigmaRegion2UT")] SigmaHRegionUT = 0x0100,
        [Key("TR_SigmaRegion2LT")] SigmaHRegionLT = 0x0200,
        [Key("TR_SigmaRegion1UT")] SigmaVRegionUT = 0x0400,
        [Key("TR_SigmaRegion1LT")] SigmaVRegionLT = 0x0800,
        [Key("TR_HighInsulation")] HighInsulation = 0x1000,
    }

    /// <summary>
    /// The TestResult bits as a CFM1000 board reports them.
    /// </summary>
    [Flags]
    public enum TestResultCfm1000 : ushort
    {
        None = 0,
        [Key("TR_GrossPeakUT")] GrossPeakUT = 0x0001,
        [Key("TR_GrossPeakLT")] GrossPeakLT = 0x0002,
        [Key("TR_GrossHRegionUT")] GrossHRegionUT = 0x0004,
        [Key("TR_GrossHRegionLT")] GrossHRegionLT = 0x0008,
        [Key("TR_GrossVRegionUT")] GrossVRegionUT = 0x0010,
        [Key("TR_GrossVRegionLT")] GrossVRegionLT = 0x0020,
        [Key("TR_SigmaPeakUT")] SigmaPeakUT = 0x0040,
        [Key("TR_SigmaPeakLT")] SigmaPeakLT = 0x0080,
        [Key("TR_SigmaHRegionUT")] SigmaHRegionUT = 0x0100,
        [Key("TR_SigmaHRegionLT")] SigmaHRegionLT = 0x0200,
        [Key("TR_SigmaVRegionUT")] SigmaVRegionUT = 0x0400,
        [Key("TR_SigmaVRegionLT")] SigmaVRegionLT = 0x0800,
        [Key("TR_HighInsulation")] HighInsulation = 0x1000,
    }

    /// <summary>
    /// The registry keeps the name (LB, KG, uStrn, N).
    /// </summary>
    public enum SensorUnits
    {
        [Key("SU_LB")] LB = 0,
        [Key("SU_KG")] KG = 1,
        [Key("SU_uStrn")] uStrn = 2,
        [Key("SU_N")] N = 3,
    }

    public enum SensorMode
    {
        [Key("SM_ACCompression")] ACCompression = 0,
        [Key("SM_ACTension")] ACTension = 1,
        [Key("SM_DCCompression")] DCCompression = 2,
        [Key("SM_DCTension")] DCTension = 3,
        [Key("SM_UnselectedSensor")] UnselectedSensor = 0xFF,
    }

    public enum SensorType
    {
        Current = 0,
        Voltage = 1,
    }

    [Flags]
    public enum AvailableSensorModes
    {
        None = 0,
        ACCompression = 1,
        ACTension = 2,
        DCCompression = 4,
        DCTension = 8,
    }

    [Flags]
    public enum AvailableSensorTypes
    {
        None = 0,
        Current = 1,
        Voltage = 2,
    }

    /// <summary>
    /// CfmOps.ConvertTo4000 maps each method to the one before it and ConvertTo2000 reads the
    /// CFM2000's raw 0 to 4 as None, Keypad, Timer, Input1, Input2.
    /// </summary>
    public enum ShutdownResetMethod
    {
        [Key("SR_None")] None = 0,
        [Key("SR_Key")] Key = 1,
        [Key("SR_Keypad")] Keypad = 2,
        [Key("SR_Timer")] Timer = 3,
        [Key("SR_Input1")] Input1 = 4,
        [Key("SR_Input2")] Input2 = 5,
        [Key("SR_Input3")] Input3 = 6,
        [Key("SR_Input4")] Input4 = 7,
        [Key("SR_Input5")] Input5 = 8,
        [Key("SR_Input6")] Input6 = 9,
    }

    /// <summary>
    /// Read from the same digits as ShutdownResetMethod.
    /// </summary>
    public enum ShutdownResetMethod_G3
    {
        [Key("SR_None")] None = 0,
        [Key("SR_Key")] Key = 1,
        [Key("SR_Keypad")] Keypad = 2,
        [Key("SR_Password")] Password = 3,
        [Key("SR_Input1")] Input1 = 4,
        [Key("SR_Input2")] Input2 = 5,
        [Key("SR_Input3")] Input3 = 6,
        [Key("SR_Input4")] Input4 = 7,
        [Key("SR_Input5")] Input5 = 8,
        [Key("SR_Input6")] Input6 = 9,
    }

    public enum SigmaOPResetMethod_G3
    {
        [Key("SR_None")] None = 0,
        [Key("SR_Key")] Key = 1,
        [Key("SR_Keypad")] Keypad = 2,
        [Key("SR_Password")] Password = 3,
        [Key("SR_Input1")] Input1 = 4,
        [Key("SR_Input2")] Input2 = 5,
        [Key("SR_Input3")] Input3 = 6,
        [Key("SR_Input4")] Input4 = 7,
        [Key("SR_Input5")] Input5 = 8,
        [Key("SR_Input6")] Input6 = 9,
    }

    public enum AnalysisMethod
    {
        Area = 0,
    }

    public enum CommDevice
    {
        RS232 = 0,
    }

    public enum TriggerSource
    {
        Internal = 0,
    }

    public enum TriggerEdge
    {
        Disabled = 0,
        RisingEdge = 1,
    }

    public enum CurveSendMax
    {
        EndOfCurve = 0,
        EndOfBuffer = 1,
        SetSamples = 2,
    }

    public enum RelayState
    {
        [Key("IO_RelayStateNO")] NO = 0,
        [Key("IO_RelayStateNC")] NC = 1,
    }

    public enum RelayFunction
    {
        [Key("IO_RelayFunctionNone")] None = 0,
        [Key("IO_RelayFunctionShutdown")] Shutdown = 1,
    }

    public enum OutputMode
    {
        [Key("IO_OutputModeNone")] None = 0,
        [Key("IO_OutputModePass")] PassOutput = 1,
        [Key("IO_OutputModeSigmaPass")] SigmaPassOutput = 2,
        [Key("IO_OutputModeSigmaFail")] SigmaFailOutput = 3,
        [Key("IO_OutputModeGrossFail")] GrossFailOutput = 4,
        [Key("IO_OutputModeChopper")] Chopper = 5,
        [Key("IO_OutputModeLearn")] LearnOutput = 6,
        [Key("IO_OutputModeDataValid")] DataValidOutput = 7,
        [Key("IO_OutputModeReady")] Ready = 8,
    }

    /// <summary>
    /// Output modes of firmware before 1.6, read from the same field as OutputMode.
    /// </summary>
    public enum OutputMode_OLD
    {
        [Key("IO_OutputModeNone")] None = 0,
        [Key("IO_OutputModePass")] PassOutput = 1,
        [Key("IO_OutputModeSigmaFail")] SigmaFailOutput = 2,
        [Key("IO_OutputModeGrossFail")] GrossFailOutput = 3,
        [Key("IO_OutputModeChopper")] Chopper = 4,
        [Key("IO_OutputModeLearn")] LearnOutput = 5,
        [Key("IO_OutputModeDataValid")] DataValidOutput = 6,
        [Key("IO_OutputModeReady")] Ready = 7,
    }

    public enum InputType
    {
        [Key("IO_InputTypeNone")] None = 0,
        [Key("IO_InputTypeFiringPulse")] FiringPulse = 1,
        [Key("IO_InputTypeLearn")] Learn = 2,
        [Key("IO_InputTypeFailReset")] FailReset = 3,
        [Key("IO_InputTypeChannelDisable")] ChannelDisable = 4,
        [Key("IO_InputTypeDataCapture")] DataCapture = 5,
        [Key("IO_InputTypeSchaeferHS")] SchaeferHS = 6,
    }

    public enum InputEdge
    {
        [Key("IO_InputEdgeDisabled")] Disabled = 0,
        [Key("IO_InputEdgeRising")] RisingEdge = 1,
        [Key("IO_InputEdgeFalling")] FallingEdge = 2,
    }

    public enum AssignedChannel
    {
        [Key("IO_AssignedChannel1")] Channel1 = 0,
        [Key("IO_AssignedChannel2")] Channel2 = 1,
        [Key("IO_AssignedChannel3")] Channel3 = 2,
        [Key("IO_AssignedChannelAll")] AllChannels = 3,
        [Key("IO_AssignedChannelNone")] NoChannels = 4,
    }

    public enum ErrorCode : byte
    {
    }

    public enum KeypadStatus : byte
    {
    }

    public enum MessageType : byte
    {
    }

    public enum EncodingType : byte
    {
    }

    /// <summary>
    /// Scope of a DF reset: GlobalDefaults sends flag '1', anything else '0'.
    /// </summary>
    public enum DefaultScope
    {
        GlobalDefaults = 1,
    }
}

namespace Talrenix.Cfm
{
    /// <summary>
    /// Slope the curves are aligned on. In Talrenix.Cfm, since CurveDecorators names it without
    /// importing Protocol.
    /// </summary>
    public enum AlignmentSlope
    {
        [Protocol.Key("AS_RisingEdge")] RisingEdge = 0,
        [Protocol.Key("AS_FallingEdge")] FallingEdge = 1,
        [Protocol.Key("AS_SlopePeak")] SlopePeak = 2,
        [Protocol.Key("AS_RisingEdge")] Rising = RisingEdge,
    }
}
