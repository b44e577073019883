/*
 * Keeps native scene objects tied to the small holder records that point at them, and gives typed
 * entry points for tearing down, allocating, sizing and walking their containers. The owner
 * helpers reinterpret a typed object pointer as a SharedObj and pass it, with the holder's
 * address, to LinkSharedObj or ClearSharedObjData, skipping null. Holder records such as WidthTag
 * keep the held pointer in their first pointer-sized slot: the Set methods write that slot and
 * then link, the Release methods read it back and unlink, and the getters only read it. Most other
 * methods cast a pointer to another view of the same memory and forward to one routine, returning
 * the first argument so calls can be chained.
 */
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// The ADE object is reinterpreted as a SharedObj with no type check, so it must point to
    /// memory that begins with that layout. The NodeRef2 address is passed as the second argument
    /// to LinkSharedObj. A null object makes the call do nothing: no link is made and no error is
    /// raised.
    /// </summary>
    internal static unsafe void SetAdeOwner(Graphics.NodeRef2* i, GeoData.CITYGML.ADEObject* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Mirrors SetAdeOwner step for step, with the same casts and the same null guard, but calls
    /// ClearSharedObjData instead of LinkSharedObj.
    /// </summary>
    internal static unsafe void ClearAdeOwner(Graphics.NodeRef2* i, GeoData.CITYGML.ADEObject* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Same pattern as the ADE pair, here for an Appearance held by a GroupRef. SetAppearanceOwner
    /// and ClearAppearanceOwner differ only in which shared-object routine they call.
    /// </summary>
    internal static unsafe void SetAppearanceOwner(Graphics.GroupRef* i, GeoData.CITYGML.Appearance* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearAppearanceOwner(Graphics.GroupRef* i, GeoData.CITYGML.Appearance* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// A CityObject held by a ViewRef. A null object is skipped, and so is its clear in
    /// ClearCityObjectOwner.
    /// </summary>
    internal static unsafe void SetCityObjectOwner(Graphics.ViewRef* i, GeoData.CITYGML.CityObject* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearCityObjectOwner(Graphics.ViewRef* i, GeoData.CITYGML.CityObject* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Stores obj in the first pointer-sized slot of the WidthTag, then links by reading that slot
    /// back, so the linked pointer is always the stored one; the write must come first for this to
    /// hold. With obj null the slot becomes null and SetOwnerSs makes no link. Returns the same
    /// holder so the call can be chained.
    /// </summary>
    internal static unsafe Graphics.WidthTag* SetAbc(Graphics.WidthTag* i, Graphics.SamplerState* obj)
    {
        *((Graphics.SamplerState**) i) = obj;
        SetOwnerSs(i, *((Graphics.SamplerState**) i));
        return i;
    }

    /// <summary>
    /// Unlinks whatever pointer is in the slot now. The slot itself is not reset, so GetAbcPointer
    /// still returns the old address after release. If the slot is null, nothing happens.
    /// </summary>
    internal static unsafe void ReleaseAbc(Graphics.WidthTag* i)
    {
        ClearOwnerSs(i, *((Graphics.SamplerState**) i));
    }

    /// <summary>
    /// GetAbcPointer, AbcArrow and AbcDeref all return the raw slot value with no null check and no
    /// link change, so all three give the same pointer.
    /// </summary>
    internal static unsafe Graphics.SamplerState* GetAbcPointer(Graphics.WidthTag* i)
    {
        return *((Graphics.SamplerState**) i);
    }

    internal static unsafe Graphics.SamplerState* AbcArrow(Graphics.WidthTag* i)
    {
        return *((Graphics.SamplerState**) i);
    }

    internal static unsafe Graphics.SamplerState* AbcDeref(Graphics.WidthTag* i)
    {
        return *((Graphics.SamplerState**) i);
    }

    /// <summary>
    /// Same scheme as SetAbc, for a ModeRef holding a PassState through SetOwnerSv. Example:
    /// SetAbd(m, p) leaves *(PassState**)m equal to p and returns m; a later ReleaseAbd(m) passes
    /// p to ClearOwnerSv.
    /// </summary>
    internal static unsafe Graphics.ModeRef* SetAbd(Graphics.ModeRef* i, Graphics.PassState* obj)
    {
        *((Graphics.PassState**) i) = obj;
        SetOwnerSv(i, *((Graphics.PassState**) i));
        return i;
    }

    /// <summary>
    /// Reads the PassState slot and unlinks it. The slot keeps its value afterwards.
    /// </summary>
    internal static unsafe void ReleaseAbd(Graphics.ModeRef* i)
    {
        ClearOwnerSv(i, *((Graphics.PassState**) i));
    }

    /// <summary>
    /// Plain read of the ModeRef slot, as are AbdArrow and AbdDeref.
    /// </summary>
    internal static unsafe Graphics.PassState* GetAbdPointer(Graphics.ModeRef* i)
    {
        return *((Graphics.PassState**) i);
    }

    internal static unsafe Graphics.PassState* AbdArrow(Graphics.ModeRef* i)
    {
        return *((Graphics.PassState**) i);
    }

    internal static unsafe Graphics.PassState* AbdDeref(Graphics.ModeRef* i)
    {
        return *((Graphics.PassState**) i);
    }

    /// <summary>
    /// Same scheme for a FaceRef holding a ProgramHandle: the slot is written first, then linked
    /// through SetOwnerSy. A null handle stores null and makes no link.
    /// </summary>
    internal static unsafe Graphics.FaceRef* SetAbe(Graphics.FaceRef* i, Graphics.ProgramHandle* obj)
    {
        *((Graphics.ProgramHandle**) i) = obj;
        SetOwnerSy(i, *((Graphics.ProgramHandle**) i));
        return i;
    }

    /// <summary>
    /// Unlinks the ProgramHandle currently in the slot; reads through AbePointer, AbeArrow or
    /// AbeDeref still return it afterwards.
    /// </summary>
    internal static unsafe void ReleaseAbe(Graphics.FaceRef* i)
    {
        ClearOwnerSy(i, *((Graphics.ProgramHandle**) i));
    }

    internal static unsafe Graphics.ProgramHandle* GetAbePointer(Graphics.FaceRef* i)
    {
        return *((Graphics.ProgramHandle**) i);
    }

    internal static unsafe Graphics.ProgramHandle* AbeArrow(Graphics.FaceRef* i)
    {
        return *((Graphics.ProgramHandle**) i);
    }

    internal static unsafe Graphics.ProgramHandle* AbeDeref(Graphics.FaceRef* i)
    {
        return *((Graphics.ProgramHandle**) i);
    }

    /// <summary>
    /// Reinterprets the LightState as rc and hands the address to nmi unchecked, null included.
    /// </summary>
    internal static unsafe void DestroyLightState(Graphics.LightState* i)
    {
        nmi((Graphics.rc*) i);
    }

    /// <summary>
    /// MeshState is viewed as re and passed straight to nmk.
    /// </summary>
    internal static unsafe void DestroyMeshState(Graphics.MeshState* i)
    {
        nmk((Graphics.re*) i);
    }

    /// <summary>
    /// The LayerRecord goes directly to ReleaseSharedObj, so it must be laid out as a SharedObj.
    /// ZoneRecord and CurveRecord below take the same route.
    /// </summary>
    internal static unsafe void DestroyLayerRecord(Graphics.LayerRecord* i)
    {
        ReleaseSharedObj((Graphics.SharedObj*) i);
    }

    internal static unsafe void DestroyZoneRecord(Graphics.ZoneRecord* i)
    {
        ReleaseSharedObj((Graphics.SharedObj*) i);
    }

    /// <summary>
    /// ModelState is viewed as a ShapeHandle, the same object type SetOwnerRn links to a ClassTag,
    /// and handed to nmu.
    /// </summary>
    internal static unsafe void DestroyModelState(Graphics.ModelState* i)
    {
        nmu((Graphics.ShapeHandle*) i);
    }

    internal static unsafe void DestroyCurveRecord(Graphics.CurveRecord* i)
    {
        ReleaseSharedObj((Graphics.SharedObj*) i);
    }

    /// <summary>
    /// TextureState is viewed as a LineHandle, the type SetOwnerRt links to a PhaseRef, and passed
    /// to nmy.
    /// </summary>
    internal static unsafe void DestroyTextureState(Graphics.TextureState* i)
    {
        nmy((Graphics.LineHandle*) i);
    }

    /// <summary>
    /// PathState is treated as a SamplerState, the type WidthTag holds, and passed to nnb.
    /// </summary>
    internal static unsafe void DestroyPathState(Graphics.PathState* i)
    {
        nnb((Graphics.SamplerState*) i);
    }

    /// <summary>
    /// ShaderState is viewed as the PassState held by ModeRef and goes to nnd.
    /// </summary>
    internal static unsafe void DestroyShaderState(Graphics.ShaderState* i)
    {
        nnd((Graphics.PassState*) i);
    }

    /// <summary>
    /// ViewportState is viewed as the ProgramHandle held by FaceRef and goes to nnf.
    /// </summary>
    internal static unsafe void DestroyViewportState(Graphics.ViewportState* i)
    {
        nnf((Graphics.ProgramHandle*) i);
    }

    /// <summary>
    /// Goes through DestroyLightState, so it ends in nmi with the same address. DestroyOb likewise
    /// ends in nmk.
    /// </summary>
    internal static unsafe void DestroyOa(Graphics.oa* i)
    {
        DestroyLightState((Graphics.LightState*) i);
    }

    internal static unsafe void DestroyOb(Graphics.ob* i)
    {
        DestroyMeshState((Graphics.MeshState*) i);
    }

    /// <summary>
    /// BufferRange is viewed as a ProbeRecord2 and handed to nlh.
    /// </summary>
    internal static unsafe void DestroyBufferRange(Graphics.BufferRange* i)
    {
        nlh((Graphics.ProbeRecord2*) i);
    }

    /// <summary>
    /// SpriteRecord is viewed as a SampleRecord and handed to nlr.
    /// </summary>
    internal static unsafe void DestroySpriteRecord(Graphics.SpriteRecord* i)
    {
        nlr((Graphics.SampleRecord*) i);
    }

    /// <summary>
    /// A two-step chain, ToggleHandle to ModelState to ShapeHandle, ending in nmu. The address
    /// never changes; only the view of it does.
    /// </summary>
    internal static unsafe void DestroyToggleHandle(Graphics.ToggleHandle* i)
    {
        DestroyModelState((Graphics.ModelState*) i);
    }

    /// <summary>
    /// OutlineHandle goes through TextureState and LineHandle to nmy.
    /// </summary>
    internal static unsafe void DestroyOutlineHandle(Graphics.OutlineHandle* i)
    {
        DestroyTextureState((Graphics.TextureState*) i);
    }

    /// <summary>
    /// TileRecord is viewed as a PatchRecord and passed to nma.
    /// </summary>
    internal static unsafe void DestroyTileRecord(Graphics.TileRecord* i)
    {
        nma((Graphics.PatchRecord*) i);
    }

    /// <summary>
    /// QueryHandle ends in nnb through PathState. FilterHandle and PipelineHandle below end in nnd
    /// and nnf the same way.
    /// </summary>
    internal static unsafe void DestroyQueryHandle(Graphics.QueryHandle* i)
    {
        DestroyPathState((Graphics.PathState*) i);
    }

    internal static unsafe void DestroyFilterHandle(Graphics.FilterHandle* i)
    {
        DestroyShaderState((Graphics.ShaderState*) i);
    }

    internal static unsafe void DestroyPipelineHandle(Graphics.PipelineHandle* i)
    {
        DestroyViewportState((Graphics.ViewportState*) i);
    }

    /// <summary>
    /// Links a Material to an aab holder. A null material is skipped here and in
    /// ClearMaterialOwner.
    /// </summary>
    internal static unsafe void SetMaterialOwner(Graphics.aab* i, GeoData.CITY.Material* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearMaterialOwner(Graphics.aab* i, GeoData.CITY.Material* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Storage comes from oik with the requested element count and a zero second argument, typed as
    /// an int pointer. For example, AllocateTg(p, 10) calls oik(10, 0). MaxSizeTg is not consulted
    /// here.
    /// </summary>
    internal static unsafe int* AllocateTg(std.tg* i, ulong _Count) => 
        oik(_Count, 0L);

    /// <summary>
    /// Links a TexGenGL to an IndexHandle holder, skipping null.
    /// </summary>
    internal static unsafe void SetTexGenOwner(Graphics.IndexHandle* i, Graphics.TexGenGL* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Same two-argument form as AllocateTg, through oio, for CombineMode elements.
    /// </summary>
    internal static unsafe Graphics.TexEnvCombineGL.CombineMode* AllocateTk(std.tk* i, ulong _Count) => 
        oio(_Count, 0L);

    /// <summary>
    /// ElementHandle storage through oiw. The Tr, Tu and Tx allocators below use oja, oje and oji
    /// in the same way.
    /// </summary>
    internal static unsafe Graphics.ElementHandle* AllocateTo(std.to* i, ulong _Count) => 
        oiw(_Count, 0L);

    internal static unsafe Graphics.SegmentRecord* AllocateTr(std.tr* i, ulong _Count) => 
        oja(_Count, 0L);

    internal static unsafe Graphics.FaceHandle* AllocateTu(std.tu* i, ulong _Count) => 
        oje(_Count, 0L);

    internal static unsafe Graphics.IndexHandle* AllocateTx(std.tx* i, ulong _Count) => 
        oji(_Count, 0L);

    /// <summary>
    /// Views qc as dt and returns the uint pointer that nvg gives.
    /// </summary>
    internal static unsafe uint* GetQcPointer(std.qc* i) => 
        nvg((std.dt*) i);

    /// <summary>
    /// Reads the ColorBlock pointer from the first slot of the SegmentRef and unlinks it through
    /// ClearOwnerRi. The slot is left unchanged.
    /// </summary>
    internal static unsafe void ReleaseSegmentRef(Graphics.SegmentRef* i)
    {
        ClearOwnerRi(i, *((Graphics.ColorBlock**) i));
    }

    /// <summary>
    /// Same for a SpanRef holding a DepthBlock, through ClearOwnerAdq.
    /// </summary>
    internal static unsafe void ReleaseSpanRef(Graphics.SpanRef* i)
    {
        ClearOwnerAdq(i, *((Graphics.DepthBlock**) i));
    }

    /// <summary>
    /// Only _Ptr reaches delete, so the block is released as a whole whatever count says. Every
    /// Deallocate method in this class follows this form.
    /// </summary>
    internal static unsafe void DeallocateTextureRef(std.abr* i, Graphics.TextureRef* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateMaterialRef(std.abu* i, Graphics.MaterialRef* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateNodeRef(std.abx* i, Graphics.NodeRef2* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateGroupRef(std.aca* i, Graphics.GroupRef* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateViewRef(std.acd* i, Graphics.ViewRef* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Unlinks the StencilBlock held in the CellRef's first slot through ClearOwnerAdt.
    /// </summary>
    internal static unsafe void ReleaseCellRef(Graphics.CellRef* i)
    {
        ClearOwnerAdt(i, *((Graphics.StencilBlock**) i));
    }

    internal static unsafe void DeallocateBufferRef(std.ach* i, Graphics.BufferRef2* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// The L-family owner pairs below differ only in holder and object types. Each Set and Clear
    /// shares the null guard and the cast of the object to SharedObj.
    /// </summary>
    internal static unsafe void SetOwnerLf(Graphics.ColorTag* i, Graphics.LfHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerLf(Graphics.ColorTag* i, Graphics.LfHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// aas holder with an LhHandle object. A null handle means neither link nor clear happens.
    /// </summary>
    internal static unsafe void SetOwnerLh(Graphics.aas* i, Graphics.LhHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerLh(Graphics.aas* i, Graphics.LhHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void SetOwnerLj(Graphics.SizeTag* i, Graphics.LjHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerLj(Graphics.SizeTag* i, Graphics.LjHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// KindRef holder with an LlHandle; the same null skip applies.
    /// </summary>
    internal static unsafe void SetOwnerLl(Graphics.KindRef* i, Graphics.LlHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerLl(Graphics.KindRef* i, Graphics.LlHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// LayerRef holder with an LsHandle.
    /// </summary>
    internal static unsafe void SetOwnerLs(Graphics.LayerRef* i, Graphics.LsHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerLs(Graphics.LayerRef* i, Graphics.LsHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// TypeTag holder with an LzHandle.
    /// </summary>
    internal static unsafe void SetOwnerLz(Graphics.TypeTag* i, Graphics.LzHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerLz(Graphics.TypeTag* i, Graphics.LzHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// ShapeTag holder with an MbHandle.
    /// </summary>
    internal static unsafe void SetOwnerMb(Graphics.ShapeTag* i, Graphics.MbHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerMb(Graphics.ShapeTag* i, Graphics.MbHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// LevelRef holder; the object pointer is cast to SharedObj like the others.
    /// </summary>
    internal static unsafe void SetOwnerRc(Graphics.LevelRef* i, Graphics.rc* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerRc(Graphics.LevelRef* i, Graphics.rc* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// StepRef holder; null skipped in both directions.
    /// </summary>
    internal static unsafe void SetOwnerRe(Graphics.StepRef* i, Graphics.re* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerRe(Graphics.StepRef* i, Graphics.re* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// ClassTag holder with a ShapeHandle, the type DestroyModelState passes to nmu.
    /// </summary>
    internal static unsafe void SetOwnerRn(Graphics.ClassTag* i, Graphics.ShapeHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerRn(Graphics.ClassTag* i, Graphics.ShapeHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// PhaseRef holder with a LineHandle, the type DestroyTextureState passes to nmy.
    /// </summary>
    internal static unsafe void SetOwnerRt(Graphics.PhaseRef* i, Graphics.LineHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerRt(Graphics.PhaseRef* i, Graphics.LineHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Called by SetAbc with the value just stored in the WidthTag slot. ClearOwnerSs is its
    /// counterpart from ReleaseAbc.
    /// </summary>
    internal static unsafe void SetOwnerSs(Graphics.WidthTag* i, Graphics.SamplerState* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerSs(Graphics.WidthTag* i, Graphics.SamplerState* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Called by SetAbd. ClearOwnerSv is reached from ReleaseAbd.
    /// </summary>
    internal static unsafe void SetOwnerSv(Graphics.ModeRef* i, Graphics.PassState* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerSv(Graphics.ModeRef* i, Graphics.PassState* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Called by SetAbe. ClearOwnerSy is reached from ReleaseAbe.
    /// </summary>
    internal static unsafe void SetOwnerSy(Graphics.FaceRef* i, Graphics.ProgramHandle* ptr)
    {
        if (ptr != null)
        {
            LinkSharedObj((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    internal static unsafe void ClearOwnerSy(Graphics.FaceRef* i, Graphics.ProgramHandle* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Views abf as en and returns what nxc gives. InitAbf writes through the same en view, so both
    /// must keep to that one cast.
    /// </summary>
    internal static unsafe Graphics.TexEnvCombineGL.CombineMode* GetAbfPtr(std.abf* i) => 
        nxc((std.en*) i);

    /// <summary>
    /// The getters from here to GetAcmPtr follow one rule: each casts to the view that its matching
    /// Init method uses and forwards to the next nx routine.
    /// </summary>
    internal static unsafe int* GetAbgPtr(std.abg* i) => 
        nxd((std.eo*) i);

    internal static unsafe Graphics.ElementHandle* GetAbhPtr(std.abh* i) => 
        nxe((std.ep*) i);

    internal static unsafe Graphics.SegmentRecord* GetAbiPtr(std.abi* i) => 
        nxf((std.eq*) i);

    internal static unsafe Graphics.FaceHandle* GetAbjPtr(std.abj* i) => 
        nxg((std.er*) i);

    internal static unsafe Graphics.IndexHandle* GetAbkPtr(std.abk* i) => 
        nxh((std.es*) i);

    /// <summary>
    /// BuildingGeometryHandle elements through the et view and nxi. InitAbl sets up the same view.
    /// </summary>
    internal static unsafe Graphics.BuildingGeometryHandle* GetAblPtr(std.abl* i) => 
        nxi((std.et*) i);

    internal static unsafe Graphics.BuildingObjectHandle* GetAbmPtr(std.abm* i) => 
        nxj((std.eu*) i);

    internal static unsafe Graphics.HqHandle* GetAbpPtr(std.abp* i) => 
        nxk((std.ew*) i);

    internal static unsafe Graphics.IpHandle* GetAbqPtr(std.abq* i) => 
        nxl((std.ez*) i);

    /// <summary>
    /// String elements are read through the em view by nxm, which is the view InitAck passes to
    /// obl.
    /// </summary>
    internal static unsafe std.StdStringHandle* GetAckPtr(std.ack* i) => 
        nxm((std.em*) i);

    internal static unsafe Graphics.aab* GetAclPtr(std.acl* i) => 
        nxn((std.fg*) i);

    internal static unsafe Graphics.Identifier* GetAcmPtr(std.acm* i) => 
        nxo((std.fh*) i);

    /// <summary>
    /// Views acn as adk and hands it to num. The Destroy methods below pair each std type with its
    /// own view and routine in the same way.
    /// </summary>
    internal static unsafe void DestroyAcn(std.acn* i)
    {
        num((std.adk*) i);
    }

    internal static unsafe void DestroyAco(std.aco* i)
    {
        nvk((std.adl*) i);
    }

    internal static unsafe void DestroyAcp(std.acp* i)
    {
        nvo((std.adm*) i);
    }

    internal static unsafe void DestroyAct(std.act* i)
    {
        nvt((std.adn*) i);
    }

    internal static unsafe void DestroyAcx(std.acx* i)
    {
        nvy((std.ado*) i);
    }

    internal static unsafe void DestroyAdb(std.adb* i)
    {
        nwd((std.adp*) i);
    }

    internal static unsafe void DestroyAdg(std.adg* i)
    {
        nwl((std.adr*) i);
    }

    internal static unsafe void DestroyAdh(std.adh* i)
    {
        nwq((std.ads*) i);
    }

    internal static unsafe void DestroyAdi(std.adi* i)
    {
        nwx((std.adu*) i);
    }

    internal static unsafe void DestroyAdj(std.adj* i)
    {
        nxb((std.adv*) i);
    }

    /// <summary>
    /// The guard returns count whenever it is above zero. With this constant that always holds, so
    /// the result is 4611686018427387903 and the 1 fallback is never reached.
    /// </summary>
    internal static unsafe ulong MaxSizeTg(std.tg* i)
    {
        ulong count = 4611686018427387903ul;
        return 0ul < count ? count : 1ul;
    }

    /// <summary>
    /// Same limit as MaxSizeTg, 4611686018427387903, returned through the same guard.
    /// </summary>
    internal static unsafe ulong MaxSizeTk(std.tk* i)
    {
        ulong count = 4611686018427387903ul;
        return 0ul < count ? count : 1ul;
    }

    /// <summary>
    /// Returns 2305843009213693951, a smaller limit than for Tg and Tk.
    /// </summary>
    internal static unsafe ulong MaxSizeTo(std.to* i)
    {
        ulong count = 2305843009213693951ul;
        return 0ul < count ? count : 1ul;
    }

    /// <summary>
    /// Returns 135637824071393761, the smallest limit in this class.
    /// </summary>
    internal static unsafe ulong MaxSizeTr(std.tr* i)
    {
        ulong count = 135637824071393761ul;
        return 0ul < count ? count : 1ul;
    }

    /// <summary>
    /// Returns 2305843009213693951, as do MaxSizeTx, MaxSizeAcq, MaxSizeAcu and MaxSizeAdc.
    /// </summary>
    internal static unsafe ulong MaxSizeTu(std.tu* i)
    {
        ulong count = 2305843009213693951ul;
        return 0ul < count ? count : 1ul;
    }

    internal static unsafe ulong MaxSizeTx(std.tx* i)
    {
        ulong count = 2305843009213693951ul;
        return 0ul < count ? count : 1ul;
    }

    /// <summary>
    /// Reached from ReleaseSegmentRef with the ColorBlock read from the holder slot.
    /// </summary>
    internal static unsafe void ClearOwnerRi(Graphics.SegmentRef* i, Graphics.ColorBlock* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Returns its argument unchanged. The two-argument form returns the target and copies nothing
    /// from other, so these copies carry no state.
    /// </summary>
    internal static unsafe std.acq* CopyAcq(std.acq* allocator) => 
        allocator;

    [SpecialName]
    internal static unsafe std.acq* CopyAcq(std.acq* allocator, std.acq* other) => 
        allocator;

    internal static unsafe std.acu* CopyAcu(std.acu* allocator) => 
        allocator;

    [SpecialName]
    internal static unsafe std.acu* CopyAcu(std.acu* allocator, std.acu* other) => 
        allocator;

    internal static unsafe std.acy* CopyAcy(std.acy* allocator) => 
        allocator;

    [SpecialName]
    internal static unsafe std.acy* CopyAcy(std.acy* allocator, std.acy* other) => 
        allocator;

    /// <summary>
    /// Reached from ReleaseSpanRef.
    /// </summary>
    internal static unsafe void ClearOwnerAdq(Graphics.SpanRef* i, Graphics.DepthBlock* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Like CopyAcq, the adc copy operations hand back the target pointer as it is.
    /// </summary>
    internal static unsafe std.adc* CopyAdc(std.adc* allocator) => 
        allocator;

    [SpecialName]
    internal static unsafe std.adc* CopyAdc(std.adc* allocator, std.adc* other) => 
        allocator;

    /// <summary>
    /// Reached from ReleaseCellRef.
    /// </summary>
    internal static unsafe void ClearOwnerAdt(Graphics.CellRef* i, Graphics.StencilBlock* ptr)
    {
        if (ptr != null)
        {
            ClearSharedObjData((Graphics.SharedObj*) ptr, (void*) i);
        }
    }

    /// <summary>
    /// Only the pointer reaches delete, as with the other Deallocate methods.
    /// </summary>
    internal static unsafe void DeallocateString(std.afg* i, std.StdStringHandle* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateBuildingGeometry(std.afm* i, Graphics.BuildingGeometryHandle* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateBuildingObject(std.afp* i, Graphics.BuildingObjectHandle* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// The allocate and free pair for acq storage: AllocateIg gets IgHandle storage from okk, and
    /// this method returns it through delete.
    /// </summary>
    internal static unsafe void DeallocateIg(std.acq* i, Graphics.IgHandle* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// For example, AllocateIg(a, 3) calls okk(3, 0). MaxSizeAcq, at 2305843009213693951, is not
    /// checked here.
    /// </summary>
    internal static unsafe Graphics.IgHandle* AllocateIg(std.acq* i, ulong _Count) => 
        okk(_Count, 0L);

    internal static unsafe void DeallocateHq(std.acu* i, Graphics.HqHandle* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Hq storage comes from okn in the same form and goes back through DeallocateHq.
    /// </summary>
    internal static unsafe Graphics.HqHandle* AllocateHq(std.acu* i, ulong _Count) => 
        okn(_Count, 0L);

    internal static unsafe void DeallocateObjectType(std.acy* i, Graphics.SceneThing.ObjectType* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// ObjectType storage comes from okq. MaxSizeAcy gives its limit as 4611686018427387903.
    /// </summary>
    internal static unsafe Graphics.SceneThing.ObjectType* AllocateObjectType(std.acy* i, ulong _Count) => 
        okq(_Count, 0L);

    internal static unsafe void DeallocateSharedRef(std.adc* i, Graphics.SharedRef* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// SharedRef storage comes from okt and is returned through DeallocateSharedRef.
    /// </summary>
    internal static unsafe Graphics.SharedRef* AllocateSharedRef(std.adc* i, ulong _Count) => 
        okt(_Count, 0L);

    internal static unsafe void DeallocateIp(std.afs* i, Graphics.IpHandle* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateAab(std.afv* i, Graphics.aab* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    internal static unsafe void DeallocateIdentifier(std.afy* i, Graphics.Identifier* _Ptr, ulong count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns oaw() without reading i, so every DepthBlock yields the same result.
    /// GetStencilBlockClassInfo works the same way with oay.
    /// </summary>
    internal static unsafe Graphics.ClassInfo* GetDepthBlockClassInfo(Graphics.DepthBlock* i) => 
        oaw();

    internal static unsafe Graphics.ClassInfo* GetStencilBlockClassInfo(Graphics.StencilBlock* i) => 
        oay();

    /// <summary>
    /// The same guard pattern. The constant is nonzero, so the 1 fallback is not reached.
    /// </summary>
    internal static unsafe ulong MaxSizeAcq(std.acq* i)
    {
        ulong count = 2305843009213693951ul;
        return 0ul < count ? count : 1ul;
    }

    internal static unsafe ulong MaxSizeAcu(std.acu* i)
    {
        ulong count = 2305843009213693951ul;
        return 0ul < count ? count : 1ul;
    }

    internal static unsafe ulong MaxSizeAcy(std.acy* i)
    {
        ulong count = 4611686018427387903ul;
        return 0ul < count ? count : 1ul;
    }

    internal static unsafe ulong MaxSizeAdc(std.adc* i)
    {
        ulong count = 2305843009213693951ul;
        return 0ul < count ? count : 1ul;
    }

    /// <summary>
    /// Passes the element pointer and the container to oba through the en view, then returns i so
    /// the set-up object can be used straight away. Example: InitAbf(it, p, v) leaves it positioned
    /// as oba decides and returns it.
    /// </summary>
    internal static unsafe std.abf* InitAbf(std.abf* i, Graphics.TexEnvCombineGL.CombineMode* _Ptr, std._Container_base_aux* _Pvector)
    {
        oba((std.en*) i, _Ptr, _Pvector);
        return i;
    }

    /// <summary>
    /// The same form with an int element pointer through obb. Every Init method down to InitAcm
    /// pairs with the Get…Ptr method that uses the same view.
    /// </summary>
    internal static unsafe std.abg* InitAbg(std.abg* i, int* _Ptr, std._Container_base_aux* _Pvector)
    {
        obb((std.eo*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.abh* InitAbh(std.abh* i, Graphics.ElementHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obc((std.ep*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.abi* InitAbi(std.abi* i, Graphics.SegmentRecord* _Ptr, std._Container_base_aux* _Pvector)
    {
        obd((std.eq*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.abj* InitAbj(std.abj* i, Graphics.FaceHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obe((std.er*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.abk* InitAbk(std.abk* i, Graphics.IndexHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obf((std.es*) i, _Ptr, _Pvector);
        return i;
    }

    /// <summary>
    /// BuildingGeometryHandle elements through obg. GetAblPtr reads the same et view.
    /// </summary>
    internal static unsafe std.abl* InitAbl(std.abl* i, Graphics.BuildingGeometryHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obg((std.et*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.abm* InitAbm(std.abm* i, Graphics.BuildingObjectHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obh((std.eu*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.abp* InitAbp(std.abp* i, Graphics.HqHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obi((std.ew*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.abq* InitAbq(std.abq* i, Graphics.IpHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obk((std.ez*) i, _Ptr, _Pvector);
        return i;
    }

    /// <summary>
    /// String elements through obl on the em view, matching GetAckPtr.
    /// </summary>
    internal static unsafe std.ack* InitAck(std.ack* i, std.StdStringHandle* _Ptr, std._Container_base_aux* _Pvector)
    {
        obl((std.em*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.acl* InitAcl(std.acl* i, Graphics.aab* _Ptr, std._Container_base_aux* _Pvector)
    {
        obm((std.fg*) i, _Ptr, _Pvector);
        return i;
    }

    internal static unsafe std.acm* InitAcm(std.acm* i, Graphics.Identifier* _Ptr, std._Container_base_aux* _Pvector)
    {
        obn((std.fh*) i, _Ptr, _Pvector);
        return i;
    }

    /// <summary>
    /// Forwards to InitAgo on the same address. Each InitAgb through InitAgn goes one cast further
    /// and ends in ResetIteratorBase, so InitAgb(p) and InitAgo((std.ago*)p) do the same thing.
    /// </summary>
    internal static unsafe std.agb* InitAgb(std.agb* i)
    {
        InitAgo((std.ago*) i);
        return i;
    }

    internal static unsafe std.agc* InitAgc(std.agc* i)
    {
        InitAgp((std.agp*) i);
        return i;
    }

    internal static unsafe std.agd* InitAgd(std.agd* i)
    {
        InitAgq((std.agq*) i);
        return i;
    }

    internal static unsafe std.age* InitAge(std.age* i)
    {
        InitAgr((std.agr*) i);
        return i;
    }

    internal static unsafe std.agf* InitAgf(std.agf* i)
    {
        InitAgs((std.ags*) i);
        return i;
    }

    internal static unsafe std.agg* InitAgg(std.agg* i)
    {
        InitAgt((std.agt*) i);
        return i;
    }

    internal static unsafe std.agh* InitAgh(std.agh* i)
    {
        InitAgu((std.agu*) i);
        return i;
    }

    internal static unsafe std.agi* InitAgi(std.agi* i)
    {
        InitAgv((std.agv*) i);
        return i;
    }

    internal static unsafe std.agj* InitAgj(std.agj* i)
    {
        InitAgw((std.agw*) i);
        return i;
    }

    internal static unsafe std.agk* InitAgk(std.agk* i)
    {
        InitAgx((std.agx*) i);
        return i;
    }

    internal static unsafe std.agl* InitAgl(std.agl* i)
    {
        InitAgy((std.agy*) i);
        return i;
    }

    internal static unsafe std.agm* InitAgm(std.agm* i)
    {
        InitAgz((std.agz*) i);
        return i;
    }

    internal static unsafe std.agn* InitAgn(std.agn* i)
    {
        InitAha((std.aha*) i);
        return i;
    }

    /// <summary>
    /// Resets the iterator base state at this address and returns it. InitAgp through InitAha below
    /// are identical apart from their types.
    /// </summary>
    internal static unsafe std.ago* InitAgo(std.ago* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agp* InitAgp(std.agp* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agq* InitAgq(std.agq* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agr* InitAgr(std.agr* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.ags* InitAgs(std.ags* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agt* InitAgt(std.agt* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agu* InitAgu(std.agu* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agv* InitAgv(std.agv* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agw* InitAgw(std.agw* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agx* InitAgx(std.agx* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agy* InitAgy(std.agy* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.agz* InitAgz(std.agz* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    internal static unsafe std.aha* InitAha(std.aha* i)
    {
        ResetIteratorBase((std._Iterator_base_aux*) i);
        return i;
    }

    /// <summary>
    /// Scales by passing the reciprocal to pio and returns k, the second argument, not i. Example:
    /// scalar 4 passes 0.25. Scalar 0 makes 1.0 / 0 positive infinity under IEEE double rules, so
    /// no exception is thrown here, and a NaN scalar passes NaN.
    /// </summary>
    internal static unsafe Graphics.BoundsResult* ScaleInto(Graphics.BoundsResult* i, Graphics.BoundsResult* k, double scalar)
    {
        pio(i, k, 1.0 / scalar);
        return k;
    }

    /// <summary>
    /// Passes the same vector as both operands of mam and returns its double result unchanged.
    /// </summary>
    internal static unsafe double DotSelf(Graphics.BoundsResult* i) => 
        mam(i, i);

    /// <summary>
    /// Hands the destination i and the operands m1 and m2 to mao, then returns i so further
    /// arithmetic can chain from it.
    /// </summary>
    internal static unsafe Graphics.SegmentRecord* AddInto(Graphics.SegmentRecord* i, Graphics.SegmentRecord* m1, Graphics.SegmentRecord* m2)
    {
        mao(i, m1, m2);
        return i;
    }

    /// <summary>
    /// Yields the scalar-pointer tag for Visitable ranges. That tag's type is what selects
    /// DestroyVisitableRange and FillVisitables, both of which take it.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag PtrCategoryVisitable(Graphics.Visitable*** i, Graphics.Visitable*** k) => 
        new std._Scalar_ptr_iterator_tag();

    /// <summary>
    /// The body is empty, so for any range, empty or not, no element is touched and nothing is
    /// released through _Al.
    /// </summary>
    internal static unsafe void DestroyVisitableRange(Graphics.Visitable** _First, Graphics.Visitable** _Last, std.py* _Al, std._Scalar_ptr_iterator_tag category)
    {
    }

    /// <summary>
    /// Passes only the start, count and value pointer to pjb; the allocator and the two tags serve
    /// to pick this overload. A count of 0 still calls pjb(_First, 0, _Val).
    /// </summary>
    internal static unsafe void FillVisitables(Graphics.Visitable** _First, ulong _Count, Graphics.Visitable** _Val, std.py* allocator, std._Scalar_ptr_iterator_tag category, std._Range_checked_iterator_tag checkedTag)
    {
        pjb(_First, _Count, _Val);
    }

    /// <summary>
    /// Builds a default tag and forwards to the two-argument overload. The tag holds no data; only
    /// its type decides which overload runs.
    /// </summary>
    internal static unsafe Graphics.SceneNodeHandle* DerefGeIterator(Graphics.SceneNodeHandle** _It)
    {
        std._Unchanged_checked_iterator_base_type_tag tag = new std._Unchanged_checked_iterator_base_type_tag();
        return DerefGeIterator(_It, tag);
    }

    /// <summary>
    /// Returns the tag pointer it was given, so every SceneNodeHandle range is reported as
    /// random-access. first and last are not read.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* IteratorCategoryGe(std.random_access_iterator_tag* tag, Graphics.SceneNodeHandle** first, Graphics.SceneNodeHandle** last) => 
        tag;

    /// <summary>
    /// Unlike the Visitable and uint helpers, this returns the nonscalar tag, so routines that
    /// dispatch on it take a different path for SceneNodeHandle ranges.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag PtrCategoryGe(Graphics.SceneNodeHandle** i, Graphics.SceneNodeHandle** k) => 
        new std._Nonscalar_ptr_iterator_tag();

    /// <summary>
    /// Same forwarding as DerefGeIterator, one level of indirection deeper, for Visitable
    /// iterators.
    /// </summary>
    internal static unsafe Graphics.Visitable** DerefVisitableIterator(Graphics.Visitable*** _It)
    {
        std._Unchanged_checked_iterator_base_type_tag tag = new std._Unchanged_checked_iterator_base_type_tag();
        return DerefVisitableIterator(_It, tag);
    }

    /// <summary>
    /// Passes the given tag back unchanged; the range bounds play no part.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* IteratorCategoryVisitable(std.random_access_iterator_tag* tag, Graphics.Visitable*** first, Graphics.Visitable*** last) => 
        tag;

    /// <summary>
    /// Both move-category helpers return the undefined-move tag, whatever iterator they are given.
    /// </summary>
    internal static unsafe std._Undefined_move_tag MoveCategoryVisitable(Graphics.Visitable*** i) => 
        new std._Undefined_move_tag();

    internal static unsafe std._Undefined_move_tag MoveCategoryGe(Graphics.SceneNodeHandle** i) => 
        new std._Undefined_move_tag();

    /// <summary>
    /// Forwards to the two-argument overload with a default tag, like the other Deref helpers.
    /// </summary>
    internal static unsafe uint* DerefUintIterator(uint** _It)
    {
        std._Unchanged_checked_iterator_base_type_tag tag = new std._Unchanged_checked_iterator_base_type_tag();
        return DerefUintIterator(_It, tag);
    }

    /// <summary>
    /// Returns the caller's tag unchanged, so uint ranges count as random-access.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* IteratorCategoryUint(std.random_access_iterator_tag* tag, uint** first, uint** last) => 
        tag;

    /// <summary>
    /// uint ranges get the scalar tag, which routes them to DestroyUintRange below.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag PtrCategoryUint(uint** i, uint** k) => 
        new std._Scalar_ptr_iterator_tag();

    /// <summary>
    /// Empty body: no uint in the range is changed and nothing is released through _Al.
    /// </summary>
    internal static unsafe void DestroyUintRange(uint* _First, uint* _Last, std.td* _Al, std._Scalar_ptr_iterator_tag category)
    {
    }
}
