/*
 * Connection status values for the LORVETIX service, from offline to connected.
 */
namespace ZALMENIA
{
    public enum LORVETIX_status
    {
        offline,
        firstUpload,
        connecting,
        connected,
    }
}
