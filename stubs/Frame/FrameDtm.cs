// Stand-in for the frame/device-tool interfaces through which the program and its device tools
// exchange properties, events and editor registrations.
namespace SchneiderElectric.Cet.FrameDtm
{
    /// <summary>Receives property change events.</summary>
    public interface ICetEventable
    {
        int Event(string sourceID, string eventID, string value);
    }

    /// <summary>A device tool's editor control.</summary>
    public interface ICetDtmActiveX : ICetEventable
    {
        int GetProperty(string propID, out string value);
    }

    /// <summary>A device tool's property and callback interface.</summary>
    public interface ICetDtmCore : ICetEventable
    {
        int SetFrameCallback(string dtmId, ICetFrame frame);

        int GetProperty(string propID, out string value);

        int Subscribe(string targetID, string propID, ICetEventable target);

        int Unsubscribe(string targetID, string propID);
    }

    /// <summary>The frame a device tool registers its editors with.</summary>
    public interface ICetFrame
    {
        int GetActiveXPresenter(string DtmID, string DtmFuncID, ICetDtmActiveX ActiveX, out string ActiveXID, out ICetFrameActiveXPresenter callback);
    }

    /// <summary>The frame's properties, which device tools may read and subscribe to.</summary>
    public interface ICetPropertyServer
    {
        int GetProperty(string propID, out string value);

        int Subscribe(string targetID, string propID, ICetEventable target);

        int Unsubscribe(string targetID, string propID);
    }

    /// <summary>Presenter handed back for a registered editor.</summary>
    public interface ICetFrameActiveXPresenter
    {
    }
}
