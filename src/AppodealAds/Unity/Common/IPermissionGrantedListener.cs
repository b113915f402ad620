/*
 * A callback contract whose two methods each receive an integer result: one for
 * write-external-storage and one for coarse-location permission responses.
 */
namespace AppodealAds.Unity.Common
{
    public interface IPermissionGrantedListener
    {
        void writeExternalStorageResponse(int result);
        void accessCoarseLocationResponse(int result);
    }
}
