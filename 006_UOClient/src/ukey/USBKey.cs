/*
 * Exception types for USB key operations, all derived from UsbKeyException, which is itself an
 * ApplicationException. Callers can catch the one base type or single out failures such as a
 * missing device, a rejected PIN, or failed signing or verification.
 */
using System;

namespace ukey
{
    class UsbKeyException : System.ApplicationException
    {
        public UsbKeyException()
            : base()
        { }
    }

    class UsbLibInitFail : UsbKeyException
    {
        public UsbLibInitFail()
            : base()
        { }
    }

    class UsbDevNotFound : UsbKeyException
    {
        public UsbDevNotFound()
            : base()
        { }
    }

    class UsbPinNotValid : UsbKeyException
    {
        public UsbPinNotValid()
            : base()
        { }
    }

    class UsbFileException : UsbKeyException
    {
        public UsbFileException()
            : base()
        { }
    }

    class UsbSignFail : UsbKeyException
    {
        public UsbSignFail()
            : base()
        { }
    }

    class UsbVerifyFail : UsbKeyException
    {
        public UsbVerifyFail()
            : base()
        { }
    }
}
