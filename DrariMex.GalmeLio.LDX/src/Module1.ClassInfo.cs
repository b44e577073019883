/*
 * Maps each rendering and city-model record or handle type to its class-info pointer, its enable
 * flag or a typed null pointer, and supplies the small memory, iterator and tree helpers that
 * these types need. Assigning a handle copies the stored pointer from a source or argument, then
 * passes it to a per-type attach step, and releasing a handle passes the stored pointer to a
 * detach step. Iterator advance and offset methods forward to a base routine through a pointer
 * cast and return the same pointer, so calls can be chained. The CreateIdentifier methods reuse
 * the class-info getters and turn each result into an Identifier through ClassInfoToId.
 */
using Graphics;
using LDX.CITYGML;

internal partial class Module1
{
    /// <summary>
    /// Each GetClassInfo overload ignores self and returns the pointer from its own parameterless
    /// getter, so the answer depends only on the static type of the argument; a null self gives the
    /// same result as any other.
    /// </summary>
    internal static unsafe ClassInfo* GetClassInfo(SampleRecord* self)
    {
        return ltu();
    }

    /// <summary>
    /// ltw is also the getter behind CreateIdentifier25, so this overload and that identifier start
    /// from the same class-info pointer.
    /// </summary>
    internal static unsafe ClassInfo* GetClassInfo(ToggleHandle* self)
    {
        return ltw();
    }

    /// <summary>
    /// IsEnabled overloads ignore self and return a flag read from inside a static method, so the
    /// flag must be static; every instance of the type shares it, and changing it affects all of
    /// them at once.
    /// </summary>
    internal static unsafe bool IsEnabled(ToggleHandle* self)
    {
        return cli;
    }

    /// <summary>
    /// The same getter, lty, feeds CreateIdentifier26.
    /// </summary>
    internal static unsafe ClassInfo* GetClassInfo(ModelState* self)
    {
        return lty();
    }

    internal static unsafe ClassInfo* GetClassInfo(ShapeHandle* self)
    {
        return lua();
    }

    internal static unsafe ClassInfo* GetClassInfo(MeshPatch* self)
    {
        return luc();
    }

    internal static unsafe bool IsEnabled(MeshPatch* self)
    {
        return css;
    }

    /// <summary>
    /// The GetNullPointer and GetNullSharedObject pairs always return null whatever self is; they
    /// give callers a null of the pointer kind and the shared-object kind tied to each record type.
    /// </summary>
    internal static unsafe SharedRef* GetNullPointer(CurveRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(CurveRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(CurveRecord* self)
    {
        return lue();
    }

    internal static unsafe ClassInfo* GetClassInfo(OutlineHandle* self)
    {
        return lui();
    }

    internal static unsafe bool IsEnabled(OutlineHandle* self)
    {
        return cso;
    }

    internal static unsafe ClassInfo* GetClassInfo(TextureState* self)
    {
        return luk();
    }

    internal static unsafe ClassInfo* GetClassInfo(LineHandle* self)
    {
        return lum();
    }

    internal static unsafe ClassInfo* GetClassInfo(CityHandle* self)
    {
        return luo();
    }

    internal static unsafe bool IsEnabled(CityHandle* self)
    {
        return bob;
    }

    /// <summary>
    /// Same null pair as for CurveRecord, typed for TextureRef instead of SharedRef.
    /// </summary>
    internal static unsafe TextureRef* GetNullPointer(KeyframeRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(KeyframeRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(KeyframeRecord* self)
    {
        return luq();
    }

    internal static unsafe ClassInfo* GetClassInfo(CityLayerHandle* self)
    {
        return lus();
    }

    internal static unsafe bool IsEnabled(CityLayerHandle* self)
    {
        return brk;
    }

    internal static unsafe MaterialRef* GetNullPointer(ChannelRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(ChannelRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(ChannelRecord* self)
    {
        return luu();
    }

    internal static unsafe ClassInfo* GetClassInfo(CityFeatureHandle* self)
    {
        return luw();
    }

    internal static unsafe bool IsEnabled(CityFeatureHandle* self)
    {
        return bri;
    }

    internal static unsafe NodeRef2* GetNullPointer(HullRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(HullRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(HullRecord* self)
    {
        return luy();
    }

    /// <summary>
    /// Here the typed null is a std.StdStringHandle pointer; it is still always null.
    /// </summary>
    internal static unsafe std.StdStringHandle* GetNullPointer(StripRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(StripRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(StripRecord* self)
    {
        return lva();
    }

    internal static unsafe ClassInfo* GetClassInfo(CityObjectHandle* self)
    {
        return lvc();
    }

    internal static unsafe bool IsEnabled(CityObjectHandle* self)
    {
        return bnk;
    }

    internal static unsafe GroupRef* GetNullPointer(RibRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(RibRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(RibRecord* self)
    {
        return lve();
    }

    internal static unsafe ClassInfo* GetClassInfo(CityGeometryHandle* self)
    {
        return lvg();
    }

    internal static unsafe bool IsEnabled(CityGeometryHandle* self)
    {
        return brl;
    }

    internal static unsafe ViewRef* GetNullPointer(BoneRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(BoneRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(BoneRecord* self)
    {
        return lvi();
    }

    internal static unsafe ClassInfo* GetClassInfo(TileRecord* self)
    {
        return lvk();
    }

    internal static unsafe bool IsEnabled(TileRecord* self)
    {
        return bkc;
    }

    internal static unsafe ClassInfo* GetClassInfo(PatchRecord* self)
    {
        return lvm();
    }

    internal static unsafe ClassInfo* GetClassInfo(CityAttributeHandle* self)
    {
        return lvo();
    }

    internal static unsafe bool IsEnabled(CityAttributeHandle* self)
    {
        return brj;
    }

    internal static unsafe BufferRef2* GetNullPointer(SkinRecord* self)
    {
        return null;
    }

    internal static unsafe SharedObj* GetNullSharedObject(SkinRecord* self)
    {
        return null;
    }

    internal static unsafe ClassInfo* GetClassInfo(SkinRecord* self)
    {
        return lvq();
    }

    internal static unsafe ClassInfo* GetClassInfo(QueryHandle* self)
    {
        return lvs();
    }

    internal static unsafe bool IsEnabled(QueryHandle* self)
    {
        return cnx;
    }

    internal static unsafe ClassInfo* GetClassInfo(PathState* self)
    {
        return lvu();
    }

    internal static unsafe ClassInfo* GetClassInfo(SamplerState* self)
    {
        return lvw();
    }

    internal static unsafe ClassInfo* GetClassInfo(FilterHandle* self)
    {
        return lvy();
    }

    internal static unsafe bool IsEnabled(FilterHandle* self)
    {
        return cio;
    }

    internal static unsafe ClassInfo* GetClassInfo(ShaderState* self)
    {
        return lwa();
    }

    internal static unsafe ClassInfo* GetClassInfo(PassState* self)
    {
        return lwc();
    }

    internal static unsafe ClassInfo* GetClassInfo(PipelineHandle* self)
    {
        return lwe();
    }

    internal static unsafe bool IsEnabled(PipelineHandle* self)
    {
        return csp;
    }

    internal static unsafe ClassInfo* GetClassInfo(ViewportState* self)
    {
        return lwg();
    }

    internal static unsafe ClassInfo* GetClassInfo(ProgramHandle* self)
    {
        return lwi();
    }

    /// <summary>
    /// Initializing an sz iterator reinterprets it as its tb base and delegates to
    /// InitIteratorBase, then returns the original pointer, so InitIterator(p) yields p
    /// again.
    /// </summary>
    internal static unsafe std.sz* InitIterator(std.sz* self)
    {
        InitIteratorBase((std.tb*)self);
        return self;
    }

    internal static unsafe std.ta* InitIterator(std.ta* self)
    {
        InitIteratorBase((std.tc*)self);
        return self;
    }

    /// <summary>
    /// The base step only calls ResetIteratorBase on the _Iterator_base_aux view of the same
    /// address; each cast reuses that address, so the layout of every iterator here must begin with
    /// its base.
    /// </summary>
    internal static unsafe std.tb* InitIteratorBase(std.tb* self)
    {
        ResetIteratorBase((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.tc* InitIteratorBase(std.tc* self)
    {
        ResetIteratorBase((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// The allocation forwards count to mhl with a null second argument; self is never read, so
    /// these allocators keep no per-instance state.
    /// </summary>
    internal static unsafe Visitable** AllocateVisitables(std.py* self, ulong count)
    {
        return mhl(count, null);
    }

    internal static unsafe std._Aux_cont* AllocateAuxContainer(std.qb* self, ulong count)
    {
        return mhm(count, null);
    }

    /// <summary>
    /// Deallocate helpers free the block with delete and ignore both self and count, so only ptr
    /// decides what is released.
    /// </summary>
    internal static unsafe void DeallocateUints(std.td* self, uint* ptr, ulong count)
    {
        delete(ptr);
    }

    /// <summary>
    /// The source's shared-object pointer is copied into self first, because
    /// AttachSharedObjectHandle is handed the value read back from self; source itself is left
    /// unchanged.
    /// </summary>
    internal static unsafe HqHandle* Assign(HqHandle* self, HqHandle* source)
    {
        *(SharedObj**)self = *(SharedObj**)source;
        AttachSharedObjectHandle(self, *(SharedObj**)self);
        return self;
    }

    /// <summary>
    /// After the copy, AttachMappedVertexAttributeHandle registers self with the new shape
    /// through LinkSharedObj when the shape is non-null; a null source leaves self null and no
    /// link is made.
    /// </summary>
    internal static unsafe IgHandle* Assign(IgHandle* self, IgHandle* source)
    {
        *(MappedVertexAttributeShapeGL**)self = *(MappedVertexAttributeShapeGL**)source;
        AttachMappedVertexAttributeHandle(self, *(MappedVertexAttributeShapeGL**)self);
        return self;
    }

    internal static unsafe void DeallocateInts(std.tg* self, int* ptr, ulong count)
    {
        delete(ptr);
    }

    internal static unsafe void DeallocateCombineModes(std.tk* self, TexEnvCombineGL.CombineMode* ptr, ulong count)
    {
        delete(ptr);
    }

    internal static unsafe void DeallocateElements(std.to* self, ElementHandle* ptr, ulong count)
    {
        delete(ptr);
    }

    internal static unsafe void DeallocateElementRefs(std.tr* self, SegmentRecord* ptr, ulong count)
    {
        delete(ptr);
    }

    internal static unsafe void DeallocateFaces(std.tu* self, FaceHandle* ptr, ulong count)
    {
        delete(ptr);
    }

    internal static unsafe void DeallocateIndices(std.tx* self, IndexHandle* ptr, ulong count)
    {
        delete(ptr);
    }

    /// <summary>
    /// The ternary always picks maxCount because the constant is nonzero; the fallback of 1 would
    /// only apply to a zero constant. Each container kind below carries its own constant.
    /// </summary>
    internal static unsafe ulong GetMaxSize(std.nd* self)
    {
        ulong maxCount = 2305843009213693951ul;
        return 0ul < maxCount ? maxCount : 1ul;
    }

    /// <summary>
    /// Moves the iterator by offset through lxm on the dj view and returns self; a negative offset
    /// is passed on unchanged, and this method makes no range check of its own.
    /// </summary>
    internal static unsafe std.nw* OffsetIterator(std.nw* self, long offset)
    {
        lxm((std.dj*)self, offset);
        return self;
    }

    /// <summary>
    /// Negates lxn, so when lxn reports the two positions equal the result is false, and otherwise
    /// it is true.
    /// </summary>
    internal static unsafe bool IsNotEqual(std.dj* self, std.dj* right)
    {
        return !lxn(self, right);
    }

    /// <summary>
    /// Steps the list iterator by calling AdvanceListConstIteratorBackward on the const_iterator
    /// view of the same object, then returns self; the cast requires the mutable and const
    /// iterators to share a layout.
    /// </summary>
    internal static unsafe std.DlHandle.iterator* IncrementIterator(std.DlHandle.iterator* self)
    {
        AdvanceListConstIteratorBackward((std.DlHandle.const_iterator*)self);
        return self;
    }

    internal static unsafe bool IsNotEqual(std.DlHandle.const_iterator* self, std.DlHandle.const_iterator* right)
    {
        return !lcu(self, right);
    }

    /// <summary>
    /// The same pattern for the DmHandle iterator, using AdvanceMapConstIteratorBackward on its
    /// const view.
    /// </summary>
    internal static unsafe std.DmHandle.iterator* IncrementIterator2(std.DmHandle.iterator* self)
    {
        AdvanceMapConstIteratorBackward((std.DmHandle.const_iterator*)self);
        return self;
    }

    internal static unsafe bool IsNotEqual2(std.DmHandle.const_iterator* self, std.DmHandle.const_iterator* right)
    {
        return !lcy(self, right);
    }

    internal static unsafe std.pp* OffsetIterator(std.pp* self, long offset)
    {
        lxo((std.dn*)self, offset);
        return self;
    }

    /// <summary>
    /// Builds the dt-based iterator in place by passing the raw uint position and the container
    /// base straight to lxq, then returns self for chaining.
    /// </summary>
    internal static unsafe std.qc* ConstructFromPointer(std.qc* self, uint* ptr, std._Container_base_aux* vector)
    {
        lxq((std.dt*)self, ptr, vector);
        return self;
    }

    /// <summary>
    /// The surface pointer is copied before AttachSurface runs, so the attach step sees the new
    /// surface; a null source makes the attach a no-op.
    /// </summary>
    internal static unsafe SharedRef* Assign(SharedRef* self, SharedRef* source)
    {
        *(_Surface**)self = *(_Surface**)source;
        AttachSurface(self, *(_Surface**)self);
        return self;
    }

    /// <summary>
    /// Detaches self from the surface it holds through DetachSurface; the stored pointer is left in
    /// place after the call.
    /// </summary>
    internal static unsafe void Release(SharedRef* self)
    {
        DetachSurface(self, *(_Surface**)self);
    }

    /// <summary>
    /// The vk, vl, vn and vo iterators repeat the sz and tb pattern: cast to the base, then reset
    /// its aux part.
    /// </summary>
    internal static unsafe std.vk* InitIterator(std.vk* self)
    {
        InitIteratorBase((std.vn*)self);
        return self;
    }

    internal static unsafe std.vl* InitIterator(std.vl* self)
    {
        InitIteratorBase((std.vo*)self);
        return self;
    }

    internal static unsafe std.vn* InitIteratorBase(std.vn* self)
    {
        ResetIteratorBase((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe std.vo* InitIteratorBase(std.vo* self)
    {
        ResetIteratorBase((std._Iterator_base_aux*)self);
        return self;
    }

    internal static unsafe ulong GetMaxSize(std.py* self)
    {
        ulong maxCount = 2305843009213693951ul;
        return 0ul < maxCount ? maxCount : 1ul;
    }

    /// <summary>
    /// This is called right after the copy in the IgHandle Assign; for a non-null shape it calls
    /// LinkSharedObj with self, and for null it does nothing.
    /// </summary>
    internal static unsafe void AttachMappedVertexAttributeHandle(IgHandle* self, MappedVertexAttributeShapeGL* shape)
    {
        if (shape != null)
        {
            LinkSharedObj((SharedObj*)shape, self);
        }
    }

    /// <summary>
    /// Walks down the links given by lfk while the next node's lfh value is zero, so it stops on
    /// the last node before a flagged one. Example: for A→B→C where only C is flagged, it moves to
    /// B and returns B. No null check is made, so each link it follows must be valid.
    /// </summary>
    internal static unsafe std.nn._Node* FindMinNode(std.nn._Node* node)
    {
        while (*lfh(*lfk(node)) == 0)
        {
            node = *lfk(node);
        }
        return node;
    }

    /// <summary>
    /// Mirrors FindMinNode but follows GetTreeNodeAddress links; it uses the same lfh test to
    /// decide when to stop.
    /// </summary>
    internal static unsafe std.nn._Node* FindMaxNode(std.nn._Node* node)
    {
        while (*lfh(*GetTreeNodeAddress(node)) == 0)
        {
            node = *GetTreeNodeAddress(node);
        }
        return node;
    }

    internal static unsafe ulong GetMaxSize(std.oy* self)
    {
        ulong maxCount = 1152921504606846975ul;
        return 0ul < maxCount ? maxCount : 1ul;
    }

    /// <summary>
    /// Node allocation goes through mic with a null second argument; self is not read.
    /// </summary>
    internal static unsafe std.nn._Node* AllocateNodes(std.qw* self, ulong count)
    {
        return mic(count, null);
    }

    /// <summary>
    /// Goes through Destroy, which calls DestroyNode with flags 0, so mji runs on the node but the
    /// delete branch is skipped on this path.
    /// </summary>
    internal static unsafe void DeallocateNode(std.qw* self, std.nn._Node* ptr)
    {
        Destroy(ptr);
    }

    /// <summary>
    /// Forwards to the static ConstructNodePointer overload; self carries no state.
    /// </summary>
    internal static unsafe void ConstructNodePointer(std.qx* self, std.nn._Node** ptr, std.nn._Node** value)
    {
        ConstructNodePointer(ptr, value);
    }

    /// <summary>
    /// The same walk as FindMinNode for the no tree, using lga links and the lfx test.
    /// </summary>
    internal static unsafe std.no._Node* FindMinNode2(std.no._Node* node)
    {
        while (*lfx(*lga(node)) == 0)
        {
            node = *lga(node);
        }
        return node;
    }

    /// <summary>
    /// Mirrors FindMaxNode for the no tree, following GetColorTreeNodeAddress and testing lfx.
    /// </summary>
    internal static unsafe std.no._Node* FindMaxNode2(std.no._Node* node)
    {
        while (*lfx(*GetColorTreeNodeAddress(node)) == 0)
        {
            node = *GetColorTreeNodeAddress(node);
        }
        return node;
    }

    internal static unsafe ulong GetMaxSize(std.ph* self)
    {
        ulong maxCount = 768614336404564650ul;
        return 0ul < maxCount ? maxCount : 1ul;
    }

    /// <summary>
    /// This allocates through mig instead of mic; otherwise it matches the nn allocator.
    /// </summary>
    internal static unsafe std.no._Node* AllocateNodes(std.qz* self, ulong count)
    {
        return mig(count, null);
    }

    /// <summary>
    /// Like the nn version, it reaches DestroyNode2 with flags 0, so the node is not deleted here.
    /// </summary>
    internal static unsafe void DeallocateNode(std.qz* self, std.no._Node* ptr)
    {
        Destroy2(ptr);
    }

    internal static unsafe void ConstructNodePointer(std.ra* self, std.no._Node** ptr, std.no._Node** value)
    {
        ConstructNodePointer2(ptr, value);
    }

    /// <summary>
    /// Offsets the qc iterator through mad on its dt view and returns self.
    /// </summary>
    internal static unsafe std.qc* OffsetIterator(std.qc* self, long offset)
    {
        mad((std.dt*)self, offset);
        return self;
    }

    internal static unsafe bool IsNotEqual(std.dt* self, std.dt* right)
    {
        return !mae(self, right);
    }

    /// <summary>
    /// Links the surface to self only when surface is non-null, so assigning from an empty
    /// SharedRef needs no special case.
    /// </summary>
    internal static unsafe void AttachSurface(SharedRef* self, _Surface* surface)
    {
        if (surface != null)
        {
            LinkSharedObj((SharedObj*)surface, self);
        }
    }

    /// <summary>
    /// The release counterpart of AttachSurface: it calls ClearSharedObjData for a non-null surface
    /// and does nothing for null.
    /// </summary>
    internal static unsafe void DetachSurface(SharedRef* self, _Surface* surface)
    {
        if (surface != null)
        {
            ClearSharedObjData((SharedObj*)surface, self);
        }
    }

    internal static unsafe std.vp* InitIterator(std.vp* self)
    {
        InitIteratorBase((std.vs*)self);
        return self;
    }

    internal static unsafe std.vs* InitIteratorBase(std.vs* self)
    {
        ResetIteratorBase((std._Iterator_base_aux*)self);
        return self;
    }

    /// <summary>
    /// Uint storage comes from mik; GetMaxSize(std.td*) gives the bound for this allocator.
    /// </summary>
    internal static unsafe uint* AllocateUints(std.td* self, ulong count)
    {
        return mik(count, null);
    }

    internal static unsafe ulong GetMaxSize(std.td* self)
    {
        ulong maxCount = 4611686018427387903ul;
        return 0ul < maxCount ? maxCount : 1ul;
    }

    /// <summary>
    /// Writes through the Vector3Data view, so BoundsResult must start with that layout. Example:
    /// SetCoordinates(p, 1, 2, 3) leads to nbg(p, 1, 2, 3, 0).
    /// </summary>
    internal static unsafe BoundsResult* SetCoordinates(BoundsResult* self, double x, double y, double z)
    {
        InitializeCoordinates((Vector3Data*)self, x, y, z);
        return self;
    }

    internal static unsafe bool IsEqualTo(BoundsResult* self, BoundsResult* other)
    {
        return mjl((Vector3Data*)self, (Vector3Data*)other);
    }

    /// <summary>
    /// The index goes to mjm unchecked, so any bound on it is left to mjm.
    /// </summary>
    internal static unsafe double GetComponent(BoundsResult* self, uint index)
    {
        return mjm((Vector3Data*)self, index);
    }

    /// <summary>
    /// Each typed getter fetches the handle's stored object with GetHqObject and passes it to its
    /// own converter along with dummy; dummy is only passed on and never read here.
    /// </summary>
    internal static unsafe ImageTexture2DGL* GetImageTexture(HqHandle* handle, ImageTexture2DGL* dummy)
    {
        return mcu(GetHqObject(handle), dummy);
    }

    internal static unsafe ShapeMaterialGL* GetShapeMaterial(HqHandle* handle, ShapeMaterialGL* dummy)
    {
        return mcv(GetHqObject(handle), dummy);
    }

    internal static unsafe TextureUnitSettingGL* GetTextureUnitSetting(HqHandle* handle, TextureUnitSettingGL* dummy)
    {
        return mcw(GetHqObject(handle), dummy);
    }

    internal static unsafe CityGMLModel* GetCityGmlModel(HqHandle* handle, CityGMLModel* dummy)
    {
        return mcy(GetHqObject(handle), dummy);
    }

    internal static unsafe LDX.CITY.CityModel* GetCityModel(HqHandle* handle, LDX.CITY.CityModel* dummy)
    {
        return mcz(GetHqObject(handle), dummy);
    }

    internal static unsafe SceneNode* GetSceneNode(HqHandle* handle, SceneNode* dummy)
    {
        return mdb(GetHqObject(handle), dummy);
    }

    /// <summary>
    /// Does nothing; ptr is neither read nor written.
    /// </summary>
    internal static unsafe void ClearNodeHandle(std.nn._Node** ptr)
    {
    }

    internal static unsafe void ClearNodeHandle2(std.no._Node** ptr)
    {
    }

    /// <summary>
    /// The ReturnReceiver overloads ignore other and return self unchanged, so converting from
    /// another allocator kind copies no state.
    /// </summary>
    internal static unsafe std.qb* ReturnReceiver(std.qb* self, std.nd* other)
    {
        return self;
    }

    /// <summary>
    /// The check skips the writes when both pointers address the same byte; the swap through temp
    /// would still be correct without it. Example: if left holds 5 and right holds 9, they end up
    /// holding 9 and 5.
    /// </summary>
    internal static unsafe void Swap(sbyte* left, sbyte* right)
    {
        if (left != right)
        {
            sbyte temp = *left;
            *left = *right;
            *right = temp;
        }
    }

    internal static unsafe std.qx* ReturnReceiver(std.qx* self, std.oy* other)
    {
        return self;
    }

    internal static unsafe std.ra* ReturnReceiver(std.ra* self, std.ph* other)
    {
        return self;
    }

    internal static unsafe std.qw* ReturnReceiver(std.qw* self, std.oy* other)
    {
        return self;
    }

    /// <summary>
    /// Passes flags 0, so bit 0 is clear and DestroyNode does not delete the node.
    /// </summary>
    internal static unsafe void Destroy(std.nn._Node* ptr)
    {
        DestroyNode(ptr, 0u);
    }

    /// <summary>
    /// PlacementNew is given the slot size and ptr; *value is copied in only when the returned slot
    /// is non-null, so a null result leaves nothing written.
    /// </summary>
    internal static unsafe void ConstructNodePointer(std.nn._Node** ptr, std.nn._Node** value)
    {
        std.nn._Node** target = (std.nn._Node**)PlacementNew(8ul, ptr);
        if (target != null)
        {
            *target = *value;
        }
    }

    internal static unsafe std.qz* ReturnReceiver(std.qz* self, std.ph* other)
    {
        return self;
    }

    internal static unsafe void Destroy2(std.no._Node* ptr)
    {
        DestroyNode2(ptr, 0u);
    }

    /// <summary>
    /// The same in-place pointer copy as ConstructNodePointer, for no nodes.
    /// </summary>
    internal static unsafe void ConstructNodePointer2(std.no._Node** ptr, std.no._Node** value)
    {
        std.no._Node** target = (std.no._Node**)PlacementNew(8ul, ptr);
        if (target != null)
        {
            *target = *value;
        }
    }

    internal static unsafe std.qb* ReturnReceiver(std.qb* self, std.oy* other)
    {
        return self;
    }

    internal static unsafe std.qb* ReturnReceiver(std.qb* self, std.ph* other)
    {
        return self;
    }

    /// <summary>
    /// Each ReleaseObject overload casts the record to SharedObj before calling ReleaseSharedObj,
    /// so these record types must begin with a SharedObj layout.
    /// </summary>
    internal static unsafe void ReleaseObject(KeyframeRecord* self)
    {
        ReleaseSharedObj((SharedObj*)self);
    }

    internal static unsafe void ReleaseObject(ChannelRecord* self)
    {
        ReleaseSharedObj((SharedObj*)self);
    }

    internal static unsafe void ReleaseObject(HullRecord* self)
    {
        ReleaseSharedObj((SharedObj*)self);
    }

    internal static unsafe void ReleaseObject(RibRecord* self)
    {
        ReleaseSharedObj((SharedObj*)self);
    }

    internal static unsafe void ReleaseObject(BoneRecord* self)
    {
        ReleaseSharedObj((SharedObj*)self);
    }

    internal static unsafe void ReleaseObject(SkinRecord* self)
    {
        ReleaseSharedObj((SharedObj*)self);
    }

    /// <summary>
    /// Runs mji on the node, then deletes it only when bit 0 of flags is set: flags 1 or 3 delete
    /// it, and flags 0 or 2 do not. The pointer is returned either way, so it must not be used
    /// after a delete.
    /// </summary>
    internal static unsafe void* DestroyNode(std.nn._Node* node, uint flags)
    {
        mji(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// This is the same flag rule as DestroyNode, with mji replaced by mjj for no nodes.
    /// </summary>
    internal static unsafe void* DestroyNode2(std.no._Node* node, uint flags)
    {
        mjj(node);
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    /// <summary>
    /// Passes 0 as the fourth value to nbg, so every call sets x, y and z with that extra slot
    /// fixed at 0.
    /// </summary>
    internal static unsafe Vector3Data* InitializeCoordinates(Vector3Data* self, double x, double y, double z)
    {
        nbg(self, x, y, z, 0d);
        return self;
    }

    /// <summary>
    /// Reports empty when lqc returns a count of 0; the other IsEmpty overloads apply the same test
    /// through ltb, ltf, ltl and lug.
    /// </summary>
    internal static unsafe bool IsEmpty(std.ny* self)
    {
        return lqc(self) == 0ul;
    }

    /// <summary>
    /// Clears the stored object pointer without any detach call, so nothing is undone for the
    /// object that self held before.
    /// </summary>
    internal static unsafe HqHandle* Reset(HqHandle* self)
    {
        *(SharedObj**)self = null;
        return self;
    }

    /// <summary>
    /// The untyped pointer is copied first, then nbm receives the value now in self; Release hands
    /// the same stored value to nbn.
    /// </summary>
    internal static unsafe BufferRef2* Assign(BufferRef2* self, BufferRef2* source)
    {
        *(void**)self = *(void**)source;
        nbm(self, *(void**)self);
        return self;
    }

    internal static unsafe void Release(BufferRef2* self)
    {
        nbn(self, *(void**)self);
    }

    /// <summary>
    /// Unlike Assign, this takes a raw StripRecord and stores it directly before nbo runs, so obj
    /// may come from outside any other handle.
    /// </summary>
    internal static unsafe BlockRef* AssignRef(BlockRef* self, StripRecord* obj)
    {
        *(StripRecord**)self = obj;
        nbo(self, *(StripRecord**)self);
        return self;
    }

    internal static unsafe void Release(BlockRef* self)
    {
        nbp(self, *(StripRecord**)self);
    }

    /// <summary>
    /// Reads the stored pointer only; no attach or release call is made.
    /// </summary>
    internal static unsafe StripRecord* GetObject(BlockRef* self)
    {
        return *(StripRecord**)self;
    }

    /// <summary>
    /// The same store-then-notify order as the BlockRef version, using nbt here and nbu on release.
    /// </summary>
    internal static unsafe PoolRef* AssignRef(PoolRef* self, ProbeRecord* obj)
    {
        *(ProbeRecord**)self = obj;
        nbt(self, *(ProbeRecord**)self);
        return self;
    }

    internal static unsafe void Release(PoolRef* self)
    {
        nbu(self, *(ProbeRecord**)self);
    }

    internal static unsafe ProbeRecord* GetObject(PoolRef* self)
    {
        return *(ProbeRecord**)self;
    }

    /// <summary>
    /// Each CreateIdentifier method passes one getter's class-info pointer to ClassInfoToId.
    /// Numbers 25 to 34 reuse the getters behind GetClassInfo above; for example,
    /// CreateIdentifier25 and GetClassInfo(ToggleHandle*) both start from ltw.
    /// </summary>
    internal static unsafe Identifier* CreateIdentifier01()
    {
        return ClassInfoToId(kyg());
    }

    internal static unsafe Identifier* CreateIdentifier02()
    {
        return ClassInfoToId(kyj());
    }

    internal static unsafe Identifier* CreateIdentifier03()
    {
        return ClassInfoToId(kyo());
    }

    internal static unsafe Identifier* CreateIdentifier04()
    {
        return ClassInfoToId(kyr());
    }

    internal static unsafe Identifier* CreateIdentifier05()
    {
        return ClassInfoToId(kyv());
    }

    internal static unsafe Identifier* CreateIdentifier06()
    {
        return ClassInfoToId(kyy());
    }

    internal static unsafe Identifier* CreateIdentifier07()
    {
        return ClassInfoToId(kzd());
    }

    internal static unsafe Identifier* CreateIdentifier08()
    {
        return ClassInfoToId(kzg());
    }

    internal static unsafe Identifier* CreateIdentifier09()
    {
        return ClassInfoToId(kzn());
    }

    internal static unsafe Identifier* CreateIdentifier10()
    {
        return ClassInfoToId(kzq());
    }

    internal static unsafe Identifier* CreateIdentifier11()
    {
        return ClassInfoToId(kzv());
    }

    internal static unsafe Identifier* CreateIdentifier12()
    {
        return ClassInfoToId(kzy());
    }

    internal static unsafe Identifier* CreateIdentifier13()
    {
        return ClassInfoToId(lad());
    }

    internal static unsafe Identifier* CreateIdentifier14()
    {
        return ClassInfoToId(lag());
    }

    /// <summary>
    /// The scene node is stored before AttachSceneNodeHandle runs, so the attach step reads back
    /// the new node from self.
    /// </summary>
    internal static unsafe SceneNodeHandle* AssignSceneNode(SceneNodeHandle* self, SceneNode* obj)
    {
        *(SceneNode**)self = obj;
        AttachSceneNodeHandle(self, *(SceneNode**)self);
        return self;
    }

    internal static unsafe Identifier* CreateIdentifier15()
    {
        return ClassInfoToId(lsf());
    }

    internal static unsafe Identifier* CreateIdentifier16()
    {
        return ClassInfoToId(lsh());
    }

    internal static unsafe Identifier* CreateIdentifier17()
    {
        return ClassInfoToId(lsl());
    }

    internal static unsafe Identifier* CreateIdentifier18()
    {
        return ClassInfoToId(lsn());
    }

    internal static unsafe Identifier* CreateIdentifier19()
    {
        return ClassInfoToId(lst());
    }

    internal static unsafe Identifier* CreateIdentifier20()
    {
        return ClassInfoToId(lsx());
    }

    internal static unsafe bool IsEmpty(std.ua* self)
    {
        return ltb(self) == 0ul;
    }

    internal static unsafe Identifier* CreateIdentifier21()
    {
        return ClassInfoToId(ltd());
    }

    internal static unsafe bool IsEmpty(std.ub* self)
    {
        return ltf(self) == 0ul;
    }

    internal static unsafe Identifier* CreateIdentifier22()
    {
        return ClassInfoToId(lth());
    }

    internal static unsafe bool IsEmpty(std.uc* self)
    {
        return ltl(self) == 0ul;
    }

    internal static unsafe Identifier* CreateIdentifier23()
    {
        return ClassInfoToId(ltn());
    }

    internal static unsafe Identifier* CreateIdentifier24()
    {
        return ClassInfoToId(lts());
    }

    /// <summary>
    /// From here on each identifier shares its getter with one GetClassInfo overload: lty for
    /// ModelState, luc for MeshPatch, lui for OutlineHandle, and so on up to lvg for
    /// CityGeometryHandle.
    /// </summary>
    internal static unsafe Identifier* CreateIdentifier25()
    {
        return ClassInfoToId(ltw());
    }

    internal static unsafe Identifier* CreateIdentifier26()
    {
        return ClassInfoToId(lty());
    }

    internal static unsafe Identifier* CreateIdentifier27()
    {
        return ClassInfoToId(luc());
    }

    internal static unsafe bool IsEmpty(std.uh* self)
    {
        return lug(self) == 0ul;
    }

    internal static unsafe Identifier* CreateIdentifier28()
    {
        return ClassInfoToId(lui());
    }

    internal static unsafe Identifier* CreateIdentifier29()
    {
        return ClassInfoToId(luk());
    }

    internal static unsafe Identifier* CreateIdentifier30()
    {
        return ClassInfoToId(luo());
    }

    internal static unsafe Identifier* CreateIdentifier31()
    {
        return ClassInfoToId(lus());
    }

    internal static unsafe Identifier* CreateIdentifier32()
    {
        return ClassInfoToId(luw());
    }

    internal static unsafe Identifier* CreateIdentifier33()
    {
        return ClassInfoToId(lvc());
    }

    internal static unsafe Identifier* CreateIdentifier34()
    {
        return ClassInfoToId(lvg());
    }
}
