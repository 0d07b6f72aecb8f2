/*
 * A visitor with a separate method for each of three VNETLIN error types.
 */
namespace Vector.CANalyzer.LIN
{
    public interface ILINScopeParserVisitor
    {
        void ParseReceiveHeaderError(VNETLINReceiveHeaderError receiveHeaderError);
        void ParseReceiveResponseError(VNETLINReceiveResponseError receiveResponseError);
        void ParseSyncError(VNETLINSyncError syncError);
    }
}
