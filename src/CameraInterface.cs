/*
 * Lets an implementing type expose the Camera it uses through one read-only property.
 */
namespace Avatar_Gold_Grab_Christmas
{
    interface CameraInterface
    {
        Camera GetCamera { get; }
    }
}
