/*
 * Numeric result codes grouped in ranges: generic and system errors from 0, product errors from
 * 101, device errors from 200, system errors from 301 and native call errors from 10001. Members
 * without an explicit value count up by one from the member before.
 */
namespace LantedorPlugin.Enums
{
    public enum ResultCode : int
    {
        // Generic
        ResultCode_Success = 0,
        /// <summary>
        /// Implicit numbering starts here at 1, so ResourceExhausted ends the block at 14.
        /// </summary>
        ResultCode_GeneralError,
        ResultCode_XmlParseError,

        // Script
        ResultCode_ScriptNotFound,
        ResultCode_ScriptReadFail,
        ResultCode_ScriptInvalidArgument,
        ResultCode_ScriptExecuteFail,

        // System
        ResultCode_ThreadError,
        ResultCode_SocketCreateFail,
        ResultCode_SocketConnectFail,
        ResultCode_SocketSendFail,
        ResultCode_SocketRecvFail,
        ResultCode_SocketCloseFail,
        ResultCode_EncoderIndexInvalid,
        ResultCode_ResourceExhausted,

        // Product general
        ResultCode_InvalidArgument = 101,
        /// <summary>
        /// Counting on from 101 gives InvalidData 102, up to ParameterExist at 114.
        /// </summary>
        ResultCode_InvalidData,
        ResultCode_CommandUnknown,
        ResultCode_NotImplemented,
        ResultCode_PropertyReadonly,
        ResultCode_AccessDenied,
        ResultCode_CommandParseFail,
        ResultCode_PropertyNotWritable,
        ResultCode_ResourceNotFound,
        ResultCode_ResourceNotConfigured,
        ResultCode_Failure,
        ResultCode_ExecuteConflict,
        ResultCode_ConnectionLost,
        ResultCode_ParameterExist,
        /// <summary>
        /// Set explicitly, so values 115 to 189 are unused.
        /// </summary>
        ResultCode_SessionTimeout = 190,

        // Product device specific
        ResultCode_DeviceGeneralError = 200,
        /// <summary>
        /// Value 201; the device group runs on to 210.
        /// </summary>
        ResultCode_InputNotConfigrued,
        ResultCode_DeviceDown,
        ResultCode_DeviceHandlerGeneralError,
        ResultCode_DeviceTimeout,
        ResultCode_DeviceConnectionLost,
        ResultCode_DeviceBadAuth,
        ResultCode_DeviceAccessDenied,
        ResultCode_DeviceException,
        ResultCode_DeviceInputUnsupported,
        ResultCode_DeviceResourceExhausted,

        // Product system error
        ResultCode_SysErrInvalidParameter = 301,
        ResultCode_IPAddrRetrievalFail,
        ResultCode_PostgreSQLAccessFail,

        // Native Call Error
        ResultCode_Unknown = 10001,
        /// <summary>
        /// Value 10002; the group ends with NoValue at 10007.
        /// </summary>
        ResultCode_NotSupported,
        ResultCode_SdkNotInit,
        ResultCode_AlertsAlreadyInit,
        ResultCode_AlertsNotInit,
        ResultCode_SdkClosing,
        ResultCode_NoValue
    }
}
