using System;

namespace Ixritra.GravityAndMagneticsModeling
{
    /// <summary>
    /// Template interface for VoxelEngine gravity 
    /// and magnetics voxel output
    /// </summary>
    public interface IResponseAtTarget : IDisposable
    {
        int TopLayerNumber { get; set; }
        int BottomLayerNumber { get; set; }

        GeoEngine.Core.GXNet.CPG SubModelResponse();                          
    }

    /// <summary>
    /// Template interface for VoxelEngine's 
    /// gravity voxel responses
    /// </summary>
    public interface ISubModelGravityResponseAtTarget : IResponseAtTarget, IDisposable
    {
        GeoEngine.Core.GXNet.CPG SubModelGravityResponseAtTarget();
    }

    /// <summary>
    /// Template interface for VoxelEngine's 
    /// magnetics voxel responses
    /// </summary>
    interface ISubModelMagneticsResponseAtTarget
    {
        GeoEngine.Core.GXNet.CPG SubModelMagneticsResponseAtTarget();
    }
}
