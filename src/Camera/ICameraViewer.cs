/*
 * Declares the viewer operations for drawing crosshairs, resizing, refreshing, copying, saving and
 * recording images.
 */
namespace Talrelor.Camera {
    internal interface ICameraViewer {
        void DrawCrosshairs(bool showDragEffect); 
        void ResizeImagingControl(); 
        void RefreshImage(); 
        void CopyImage(); 
        void SaveImage();
        void StartRecording(); 
        void StopRecording();
    } 
} 
