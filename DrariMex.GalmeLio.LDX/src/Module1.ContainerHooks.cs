/*
 * Gives container code small per-type hooks: building one element at a given address, moving a
 * range, destroying an element, hashing and comparing keys, and testing table sizes for primality.
 * Most hooks take an allocator or tag argument that they never read, and pass only the element
 * pointers to a type-specific helper, so the argument types exist to select the right overload.
 * Each Release method calls its Delete method with flags 0, which tears an element down without
 * freeing its memory. Each Load and Clear pair reads and nulls the same leading pointer field of a
 * slot. The hash and equality hooks for a key type read the key the same way, so equal keys always
 * land in the same bucket.
 */
using Graphics;

internal partial class Module1 {
    /// <summary>
    /// Reads the named attribute through knd by passing the enum's storage as an int pointer, so a
    /// MatrixType value must take exactly one int of space for the write to fill it and nothing
    /// past it. The bool is marshaled as one unsigned byte (1 for true, 0 for false) to match a
    /// one-byte native bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ReadAttribute(SerializationManager* manager, sbyte* attributeName, SegmentRecord.MatrixType* attributeValue) {
        return knd(manager, attributeName, (int*)attributeValue);
    }
    /// <summary>
    /// The copy hooks never read their allocator argument. Only the destination address and the
    /// source value reach the type's helper, so each overload exists for its parameter types and
    /// not for any allocator behavior.
    /// </summary>
    internal static unsafe void CopyFqElement(std.afg* allocator, std.StdStringHandle* _Ptr, std.StdStringHandle* _Val) {
        qux(_Ptr, _Val);
    }
    /// <summary>
    /// CombineMode values are copied by ConstructCombineMode below, whose in-place construction
    /// is shown, and not by a three-letter helper.
    /// </summary>
    internal static unsafe void CopyCombineMode(std.tk* allocator, TexEnvCombineGL.CombineMode* _Ptr, TexEnvCombineGL.CombineMode* _Val) {
        ConstructCombineMode(_Ptr, _Val);
    }
    internal static unsafe void CopyIt(std.to* allocator, ElementHandle* _Ptr, ElementHandle* _Val) {
        quz(_Ptr, _Val);
    }
    internal static unsafe void CopyEl(std.tr* allocator, SegmentRecord* _Ptr, SegmentRecord* _Val) {
        qva(_Ptr, _Val);
    }
    internal static unsafe void CopyFu(std.tu* allocator, FaceHandle* _Ptr, FaceHandle* _Val) {
        qvb(_Ptr, _Val);
    }
    internal static unsafe void CopyKf(std.tx* allocator, IndexHandle* _Ptr, IndexHandle* _Val) {
        qvc(_Ptr, _Val);
    }
    internal static unsafe void CopyMo(std.afm* allocator, BuildingGeometryHandle* _Ptr, BuildingGeometryHandle* _Val) {
        qvd(_Ptr, _Val);
    }
    internal static unsafe void CopyMl(std.afp* allocator, BuildingObjectHandle* _Ptr, BuildingObjectHandle* _Val) {
        qve(_Ptr, _Val);
    }
    internal static unsafe void CopyIg(std.acq* allocator, IgHandle* _Ptr, IgHandle* _Val) {
        qvf(_Ptr, _Val);
    }
    internal static unsafe void CopyHq(std.acu* allocator, HqHandle* _Ptr, HqHandle* _Val) {
        qvg(_Ptr, _Val);
    }
    /// <summary>
    /// ObjectType values are copied the same in-place way as CombineMode, through
    /// ConstructObjectType below.
    /// </summary>
    internal static unsafe void CopyObjectType(std.acy* allocator, SceneThing.ObjectType* _Ptr, SceneThing.ObjectType* _Val) {
        ConstructObjectType(_Ptr, _Val);
    }
    internal static unsafe void CopyRp(std.adc* allocator, SharedRef* _Ptr, SharedRef* _Val) {
        qvi(_Ptr, _Val);
    }
    internal static unsafe void CopyIp(std.afs* allocator, IpHandle* _Ptr, IpHandle* _Val) {
        qvj(_Ptr, _Val);
    }
    internal static unsafe void CopyRw(std.abr* allocator, TextureRef* _Ptr, TextureRef* _Val) {
        qvk(_Ptr, _Val);
    }
    internal static unsafe void CopyRz(std.abu* allocator, MaterialRef* _Ptr, MaterialRef* _Val) {
        qvl(_Ptr, _Val);
    }
    internal static unsafe void CopySc(std.abx* allocator, NodeRef2* _Ptr, NodeRef2* _Val) {
        qvm(_Ptr, _Val);
    }
    internal static unsafe void CopySg(std.aca* allocator, GroupRef* _Ptr, GroupRef* _Val) {
        qvn(_Ptr, _Val);
    }
    internal static unsafe void CopySj(std.acd* allocator, ViewRef* _Ptr, ViewRef* _Val) {
        qvo(_Ptr, _Val);
    }
    internal static unsafe void CopySp(std.ach* allocator, BufferRef2* _Ptr, BufferRef2* _Val) {
        qvp(_Ptr, _Val);
    }
    internal static unsafe void CopyAab(std.afv* allocator, aab* _Ptr, aab* _Val) {
        qvq(_Ptr, _Val);
    }
    internal static unsafe void CopyId(std.afy* allocator, Identifier* _Ptr, Identifier* _Val) {
        qvr(_Ptr, _Val);
    }
    /// <summary>
    /// Reads the slot's first pointer-sized field as a ScissorRecord pointer. If that field was
    /// never set, the result is whatever the field holds, so callers must have stored a record
    /// there first.
    /// </summary>
    internal static unsafe ScissorRecord* LoadAhh(SignalSlot* slot) {
        return *(ScissorRecord**)slot;
    }
    internal static unsafe FogRecord* LoadAhk(TimerSlot* slot) {
        return *(FogRecord**)slot;
    }
    internal static unsafe DecalRecord* LoadAhn(ChannelSlot* slot) {
        return *(DecalRecord**)slot;
    }
    /// <summary>
    /// The three Allocate variants differ only in which call supplies the class info; ClassInfoToId
    /// turns that result into an Identifier pointer.
    /// </summary>
    internal static unsafe Identifier* AllocateId() {
        return ClassInfoToId(pza());
    }
    /// <summary>
    /// LoadRi and ClearRi touch the same leading field of a RegionRef, so after ClearRi(r),
    /// LoadRi(r) returns null.
    /// </summary>
    internal static unsafe ColorBlock* LoadRi(RegionRef* slot) {
        return *(ColorBlock**)slot;
    }
    internal static unsafe Identifier* AllocateIdFromPool() {
        return ClassInfoToId(pzp());
    }
    internal static unsafe DepthBlock* LoadAdq(RangeRef* slot) {
        return *(DepthBlock**)slot;
    }
    internal static unsafe Identifier* AllocateIdFromSource() {
        return ClassInfoToId(qae());
    }
    internal static unsafe StencilBlock* LoadAdt(NodeRef* slot) {
        return *(StencilBlock**)slot;
    }
    /// <summary>
    /// Only writes null into the stored pointer; the ColorBlock it pointed to is not released here.
    /// The same reference is returned so the call can be chained.
    /// </summary>
    internal static unsafe RegionRef* ClearRi(RegionRef* reference) {
        *(ColorBlock**)reference = null;
        return reference;
    }
    /// <summary>
    /// Same clearing pattern as ClearRi, for the DepthBlock field that LoadAdq reads.
    /// </summary>
    internal static unsafe RangeRef* ClearAdq(RangeRef* reference) {
        *(DepthBlock**)reference = null;
        return reference;
    }
    internal static unsafe NodeRef* ClearAdt(NodeRef* reference) {
        *(StencilBlock**)reference = null;
        return reference;
    }
    /// <summary>
    /// Trial-division primality test over unsigned values, returned as a one-byte bool. The first
    /// divisor that splits the value settles the answer as false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsPrimeFirst(uint value) {
        bool isPrime;
        // The guard is needed: for 0 and 1 the loop below never runs (4 > 1), so without it both
        // would be reported as prime.
        if (value < 2u) {
            isPrime = false;
        } else {
            isPrime = true;
            // Divisors only need to go up to the square root, because any factor above it pairs
            // with one below it. For 9 the loop tries 2 (4 <= 9, remainder 1), then 3 (9 <= 9,
            // remainder 0) and returns false. For 7 it tries 2, then stops at 3 because 9 > 7, and
            // returns true. For 2 and 3 the loop never runs, so both are prime.
            for (uint divisor = 2u; divisor * divisor <= value; divisor = divisor + 1u) {
                if (value % divisor == 0u) {
                    isPrime = false;
                    break;
                }
            }
        }
        return isPrime;
    }
    /// <summary>
    /// Hashes a ColorRamp by reading its start as an Identifier, so the key must sit at offset
    /// zero. IsSameFirst compares the same prefix, which keeps ramps that compare equal in one
    /// bucket.
    /// </summary>
    internal static unsafe uint HashFirst(ColorRamp* item) {
        var hash = GetIdValue((Identifier*)item);
        return hash;
    }
    /// <summary>
    /// Passing a default _Different tag selects FirstFromIterator, which takes the node pointer out
    /// of the std.fi iterator through qzj.
    /// </summary>
    internal static unsafe ColorRamp* ToFirstNode(std.fi* _It) {
        return FirstFromIterator(_It, default(std._Different_checked_iterator_base_type_tag));
    }
    /// <summary>
    /// Dereferences _Src and stores that node pointer into _Dest, so _Src must not be null,
    /// although the pointer it holds may be.
    /// </summary>
    internal static unsafe void AssignFirstNode(std.fi* _Dest, ColorRamp** _Src) {
        qwd(_Dest, *_Src);
    }
    /// <summary>
    /// Gives the same answer as IsPrimeFirst for every input. For example, 15 is rejected at
    /// divisor 3, and 13 passes because the loop stops once 4 * 4 = 16 exceeds 13.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsPrimeSecond(uint value) {
        bool isPrime;
        if (value < 2u) {
            isPrime = false;
        } else {
            isPrime = true;
            for (uint divisor = 2u; divisor * divisor <= value; divisor = divisor + 1u) {
                if (value % divisor == 0u) {
                    isPrime = false;
                    break;
                }
            }
        }
        return isPrime;
    }
    /// <summary>
    /// A GlyphRecord is hashed as the std string at its start. This matches IsSameSecond, which
    /// compares the same prefix.
    /// </summary>
    internal static unsafe uint HashSecond(GlyphRecord* item) {
        var hash = GetStringHash((std.StdStringHandle*)item);
        return hash;
    }
    /// <summary>
    /// Uses the _Different tag, as ToFirstNode does, to reach SecondFromIterator for std.fk
    /// iterators.
    /// </summary>
    internal static unsafe GlyphRecord* ToSecondNode(std.fk* _It) {
        return SecondFromIterator(_It, default(std._Different_checked_iterator_base_type_tag));
    }
    internal static unsafe void AssignSecondNode(std.fk* _Dest, GlyphRecord** _Src) {
        qwh(_Dest, *_Src);
    }
    /// <summary>
    /// Third copy of the same test. 25 is rejected at divisor 5 after 2, 3 and 4 all leave
    /// remainders. 29 passes because the loop stops once 6 * 6 = 36 exceeds 29.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsPrimeThird(uint value) {
        bool isPrime;
        if (value < 2u) {
            isPrime = false;
        } else {
            isPrime = true;
            for (uint divisor = 2u; divisor * divisor <= value; divisor = divisor + 1u) {
                if (value % divisor == 0u) {
                    isPrime = false;
                    break;
                }
            }
        }
        return isPrime;
    }
    /// <summary>
    /// PathSegment keys are hashed like GlyphRecord keys, as a leading string, and IsSameThird
    /// compares that same string.
    /// </summary>
    internal static unsafe uint HashThird(PathSegment* item) {
        var hash = GetStringHash((std.StdStringHandle*)item);
        return hash;
    }
    internal static unsafe PathSegment* ToThirdNode(std.fl* _It) {
        return ThirdFromIterator(_It, default(std._Different_checked_iterator_base_type_tag));
    }
    /// <summary>
    /// Copies the pointer that _Src holds into _Dest through qwl, just as AssignFirstNode and
    /// AssignSecondNode do for their iterators.
    /// </summary>
    internal static unsafe void AssignThirdNode(std.fl* _Dest, PathSegment** _Src) {
        qwl(_Dest, *_Src);
    }
    /// <summary>
    /// The deref hooks ignore the tag argument. For a plain pointer iterator, the pointer held at
    /// _It is already the element pointer, so it is returned unchanged; _It itself must not be
    /// null.
    /// </summary>
    internal static unsafe std.StdStringHandle* DerefFq(std.StdStringHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe TexEnvCombineGL.CombineMode* DerefCombineMode(TexEnvCombineGL.CombineMode** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    /// <summary>
    /// The move hooks ignore both tags and pass the half-open range [_First, _Last), the
    /// destination and the allocator to the type's helper. The returned pointer comes straight from
    /// that helper.
    /// </summary>
    internal static unsafe TexEnvCombineGL.CombineMode* MoveCombineModeRange(TexEnvCombineGL.CombineMode* _First, TexEnvCombineGL.CombineMode* _Last, TexEnvCombineGL.CombineMode* _Dest, std.tk* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qwr(_First, _Last, _Dest, _Al);
    }
    internal static unsafe int* DerefInt(int** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    /// <summary>
    /// Same forwarding shape for int elements, with std.tg as the allocator type.
    /// </summary>
    internal static unsafe int* MoveIntRange(int* _First, int* _Last, int* _Dest, std.tg* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qwt(_First, _Last, _Dest, _Al);
    }
    internal static unsafe ElementHandle* DerefIt(ElementHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe ElementHandle* MoveItRange(ElementHandle* _First, ElementHandle* _Last, ElementHandle* _Dest, std.to* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qwu(_First, _Last, _Dest, _Al);
    }
    internal static unsafe SegmentRecord* DerefEl(SegmentRecord** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe SegmentRecord* MoveElRange(SegmentRecord* _First, SegmentRecord* _Last, SegmentRecord* _Dest, std.tr* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qww(_First, _Last, _Dest, _Al);
    }
    internal static unsafe FaceHandle* DerefFu(FaceHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe FaceHandle* MoveFuRange(FaceHandle* _First, FaceHandle* _Last, FaceHandle* _Dest, std.tu* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qwy(_First, _Last, _Dest, _Al);
    }
    internal static unsafe IndexHandle* DerefKf(IndexHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe IndexHandle* MoveKfRange(IndexHandle* _First, IndexHandle* _Last, IndexHandle* _Dest, std.tx* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxa(_First, _Last, _Dest, _Al);
    }
    internal static unsafe BuildingGeometryHandle* DerefMo(BuildingGeometryHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe BuildingGeometryHandle* MoveMoRange(BuildingGeometryHandle* _First, BuildingGeometryHandle* _Last, BuildingGeometryHandle* _Dest, std.afm* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxc(_First, _Last, _Dest, _Al);
    }
    internal static unsafe BuildingObjectHandle* DerefMl(BuildingObjectHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe BuildingObjectHandle* MoveMlRange(BuildingObjectHandle* _First, BuildingObjectHandle* _Last, BuildingObjectHandle* _Dest, std.afp* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxe(_First, _Last, _Dest, _Al);
    }
    internal static unsafe IgHandle* DerefIg(IgHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe IgHandle* MoveIgRange(IgHandle* _First, IgHandle* _Last, IgHandle* _Dest, std.acq* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxg(_First, _Last, _Dest, _Al);
    }
    internal static unsafe HqHandle* DerefHq(HqHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe HqHandle* MoveHqRange(HqHandle* _First, HqHandle* _Last, HqHandle* _Dest, std.acu* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxi(_First, _Last, _Dest, _Al);
    }
    /// <summary>
    /// ObjectType iterators unwrap like all the other plain pointers here.
    /// </summary>
    internal static unsafe SceneThing.ObjectType* DerefObjectType(SceneThing.ObjectType** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe SceneThing.ObjectType* MoveObjectTypeRange(SceneThing.ObjectType* _First, SceneThing.ObjectType* _Last, SceneThing.ObjectType* _Dest, std.acy* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxk(_First, _Last, _Dest, _Al);
    }
    internal static unsafe SharedRef* DerefRp(SharedRef** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    /// <summary>
    /// SharedRef ranges move through qxm; the tags play no part in the call.
    /// </summary>
    internal static unsafe SharedRef* MoveRpRange(SharedRef* _First, SharedRef* _Last, SharedRef* _Dest, std.adc* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxm(_First, _Last, _Dest, _Al);
    }
    internal static unsafe IpHandle* DerefIp(IpHandle** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe IpHandle* MoveIpRange(IpHandle* _First, IpHandle* _Last, IpHandle* _Dest, std.afs* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxo(_First, _Last, _Dest, _Al);
    }
    internal static unsafe TextureRef* DerefRw(TextureRef** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe TextureRef* MoveRwRange(TextureRef* _First, TextureRef* _Last, TextureRef* _Dest, std.abr* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxq(_First, _Last, _Dest, _Al);
    }
    internal static unsafe MaterialRef* DerefRz(MaterialRef** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe MaterialRef* MoveRzRange(MaterialRef* _First, MaterialRef* _Last, MaterialRef* _Dest, std.abu* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxs(_First, _Last, _Dest, _Al);
    }
    internal static unsafe NodeRef2* DerefSc(NodeRef2** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe NodeRef2* MoveScRange(NodeRef2* _First, NodeRef2* _Last, NodeRef2* _Dest, std.abx* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxu(_First, _Last, _Dest, _Al);
    }
    internal static unsafe GroupRef* DerefSg(GroupRef** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe GroupRef* MoveSgRange(GroupRef* _First, GroupRef* _Last, GroupRef* _Dest, std.aca* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxw(_First, _Last, _Dest, _Al);
    }
    internal static unsafe ViewRef* DerefSj(ViewRef** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe ViewRef* MoveSjRange(ViewRef* _First, ViewRef* _Last, ViewRef* _Dest, std.acd* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qxy(_First, _Last, _Dest, _Al);
    }
    internal static unsafe BufferRef2* DerefSp(BufferRef2** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe BufferRef2* MoveSpRange(BufferRef2* _First, BufferRef2* _Last, BufferRef2* _Dest, std.ach* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qya(_First, _Last, _Dest, _Al);
    }
    internal static unsafe aab* DerefAab(aab** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe aab* MoveAabRange(aab* _First, aab* _Last, aab* _Dest, std.afv* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qyc(_First, _Last, _Dest, _Al);
    }
    internal static unsafe Identifier* DerefId(Identifier** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    /// <summary>
    /// Identifier ranges move through qye with the allocator passed along unchanged.
    /// </summary>
    internal static unsafe Identifier* MoveIdRange(Identifier* _First, Identifier* _Last, Identifier* _Dest, std.afy* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return qye(_First, _Last, _Dest, _Al);
    }
    /// <summary>
    /// Goes through UnwrapFirstNode with an _Unchanged tag, which returns *_It, so the result is
    /// the node pointer stored at _It.
    /// </summary>
    internal static unsafe ColorRamp* FirstNodeOfIterator(ColorRamp** _It) {
        return UnwrapFirstNode(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }
    /// <summary>
    /// Returns the caller's category pointer unchanged. The range pointers are never read, so the
    /// result depends only on the argument types.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* RandomAccessTagFirst(std.random_access_iterator_tag* _Category, ColorRamp** _First, ColorRamp** _Last) {
        return _Category;
    }
    /// <summary>
    /// Returns a default tag without reading either pointer, so only the type of the result matters
    /// to the caller.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag NonscalarTagFirst(ColorRamp** _First, ColorRamp** _Last) {
        var tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    internal static unsafe GlyphRecord* SecondNodeOfIterator(GlyphRecord** _It) {
        return UnwrapSecondNode(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }
    /// <summary>
    /// Same pass-through of the category pointer for GlyphRecord pointer ranges.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* RandomAccessTagSecond(std.random_access_iterator_tag* _Category, GlyphRecord** _First, GlyphRecord** _Last) {
        return _Category;
    }
    internal static unsafe std._Nonscalar_ptr_iterator_tag NonscalarTagSecond(GlyphRecord** _First, GlyphRecord** _Last) {
        var tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    internal static unsafe PathSegment* ThirdNodeOfIterator(PathSegment** _It) {
        return UnwrapThirdNode(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }
    internal static unsafe std.random_access_iterator_tag* RandomAccessTagThird(std.random_access_iterator_tag* _Category, PathSegment** _First, PathSegment** _Last) {
        return _Category;
    }
    internal static unsafe std._Nonscalar_ptr_iterator_tag NonscalarTagThird(PathSegment** _First, PathSegment** _Last) {
        var tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    /// <summary>
    /// The Ajd, Ajf and Ajh variants return the same default tag for their element pointer types,
    /// reading nothing.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag NonscalarTagAjd(std.ajd** _First, std.ajd** _Last) {
        var tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    internal static unsafe std._Nonscalar_ptr_iterator_tag NonscalarTagAjf(std.ajf** _First, std.ajf** _Last) {
        var tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    internal static unsafe std._Nonscalar_ptr_iterator_tag NonscalarTagAjh(std.ajh** _First, std.ajh** _Last) {
        var tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    /// <summary>
    /// Returns a default _Undefined_move_tag without looking at _It. Callers receive this same tag
    /// type in the move-range hooks, and those hooks ignore it.
    /// </summary>
    internal static unsafe std._Undefined_move_tag UndefinedMoveTagFirst(ColorRamp** _It) {
        var tag = default(std._Undefined_move_tag);
        return tag;
    }
    internal static unsafe std._Undefined_move_tag UndefinedMoveTagSecond(GlyphRecord** _It) {
        var tag = default(std._Undefined_move_tag);
        return tag;
    }
    internal static unsafe std._Undefined_move_tag UndefinedMoveTagThird(PathSegment** _It) {
        var tag = default(std._Undefined_move_tag);
        return tag;
    }
    /// <summary>
    /// Builds the value in place at _Ptr. PlacementNew is given a size of 4 bytes for that address,
    /// and the value is written only when the returned address is not null, so a null result leaves
    /// the memory untouched. The 4 must match the size of one CombineMode.
    /// </summary>
    internal static unsafe void ConstructCombineMode(TexEnvCombineGL.CombineMode* _Ptr, TexEnvCombineGL.CombineMode* _Val) {
        var memory = PlacementNew(4ul, _Ptr);
        var target = (TexEnvCombineGL.CombineMode*)memory;
        if (target != null) {
            *target = *_Val;
        }
    }
    /// <summary>
    /// Same in-place copy for ObjectType, with the same 4-byte size and the same null check before
    /// the write.
    /// </summary>
    internal static unsafe void ConstructObjectType(SceneThing.ObjectType* _Ptr, SceneThing.ObjectType* _Val) {
        var memory = PlacementNew(4ul, _Ptr);
        var target = (SceneThing.ObjectType*)memory;
        if (target != null) {
            *target = *_Val;
        }
    }
    /// <summary>
    /// Each Copy and Destroy pair takes an allocator it never reads. The Destroy side goes through
    /// the Release method, which tears the element down but keeps its storage.
    /// </summary>
    internal static unsafe void CopyAjd(std.ajl* allocator, std.ajd* _Ptr, std.ajd* _Val) {
        qyr(_Ptr, _Val);
    }
    internal static unsafe void DestroyAjd(std.ajl* allocator, std.ajd* _Ptr) {
        ReleaseAjd(_Ptr);
    }
    internal static unsafe void CopyAjf(std.ajp* allocator, std.ajf* _Ptr, std.ajf* _Val) {
        qyt(_Ptr, _Val);
    }
    internal static unsafe void DestroyAjf(std.ajp* allocator, std.ajf* _Ptr) {
        ReleaseAjf(_Ptr);
    }
    internal static unsafe void CopyAjh(std.ajt* allocator, std.ajh* _Ptr, std.ajh* _Val) {
        qyv(_Ptr, _Val);
    }
    internal static unsafe void DestroyAjh(std.ajt* allocator, std.ajh* _Ptr) {
        ReleaseAjh(_Ptr);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSameFirst(ColorRamp* left, ColorRamp* right) {
        return AreIdsEqual((Identifier*)left, (Identifier*)right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSameSecond(GlyphRecord* left, GlyphRecord* right) {
        return AreStringsEqual((std.StdStringHandle*)left, (std.StdStringHandle*)right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSameThird(PathSegment* left, PathSegment* right) {
        return AreStringsEqual((std.StdStringHandle*)left, (std.StdStringHandle*)right);
    }
    /// <summary>
    /// Node copy hooks pass only the destination and source to the per-type helper; the allocator
    /// is ignored.
    /// </summary>
    internal static unsafe void CopyFirstNode(std.akd* allocator, ColorRamp* _Ptr, ColorRamp* _Val) {
        qyx(_Ptr, _Val);
    }
    /// <summary>
    /// Destroys the ColorRamp in place: ReleaseFirst calls DeleteFirst with flags 0, so ola runs on
    /// the block but its memory is never handed to delete.
    /// </summary>
    internal static unsafe void DestroyFirstNode(std.akd* allocator, ColorRamp* _Ptr) {
        ReleaseFirst(_Ptr);
    }
    internal static unsafe void CopySecondNode(std.akh* allocator, GlyphRecord* _Ptr, GlyphRecord* _Val) {
        qyz(_Ptr, _Val);
    }
    internal static unsafe void DestroySecondNode(std.akh* allocator, GlyphRecord* _Ptr) {
        ReleaseSecond(_Ptr);
    }
    internal static unsafe void CopyThirdNode(std.akl* allocator, PathSegment* _Ptr, PathSegment* _Val) {
        qzb(_Ptr, _Val);
    }
    internal static unsafe void DestroyThirdNode(std.akl* allocator, PathSegment* _Ptr) {
        ReleaseThird(_Ptr);
    }
    /// <summary>
    /// The tag parameter only tells this overload apart from UnwrapFirstNode. The node pointer is
    /// taken from the std.fi iterator by qzj.
    /// </summary>
    internal static unsafe ColorRamp* FirstFromIterator(std.fi* _It, std._Different_checked_iterator_base_type_tag _Ignored) {
        return qzj(_It);
    }
    internal static unsafe GlyphRecord* SecondFromIterator(std.fk* _It, std._Different_checked_iterator_base_type_tag _Ignored) {
        return qzk(_It);
    }
    internal static unsafe PathSegment* ThirdFromIterator(std.fl* _It, std._Different_checked_iterator_base_type_tag _Ignored) {
        return qzl(_It);
    }
    /// <summary>
    /// Passes both handles to MoveFq, which in turn passes them unchanged to SwapStrings. Neither
    /// wrapper reads or changes the strings itself.
    /// </summary>
    internal static unsafe void SwapFq(std.StdStringHandle* _Left, std.StdStringHandle* _Right) {
        MoveFq(_Left, _Right);
    }
    /// <summary>
    /// Returns the category pointer as given; _It is never read.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* RandomAccessTagInt(std.random_access_iterator_tag* _Category, int** _It) {
        return _Category;
    }
    /// <summary>
    /// The _Unchanged tag marks the stored pointer as already being the node pointer, so it is
    /// returned without any conversion.
    /// </summary>
    internal static unsafe ColorRamp* UnwrapFirstNode(ColorRamp** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe GlyphRecord* UnwrapSecondNode(GlyphRecord** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    internal static unsafe PathSegment* UnwrapThirdNode(PathSegment** _It, std._Unchanged_checked_iterator_base_type_tag _Ignored) {
        return *_It;
    }
    /// <summary>
    /// Moves a ColorRamp range through rai. As with the other move hooks, the tag arguments only
    /// pick this overload.
    /// </summary>
    internal static unsafe ColorRamp* MoveFirstRange(ColorRamp* _First, ColorRamp* _Last, ColorRamp* _Dest, std.akd* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return rai(_First, _Last, _Dest, _Al);
    }
    internal static unsafe GlyphRecord* MoveSecondRange(GlyphRecord* _First, GlyphRecord* _Last, GlyphRecord* _Dest, std.akh* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return rak(_First, _Last, _Dest, _Al);
    }
    internal static unsafe PathSegment* MoveThirdRange(PathSegment* _First, PathSegment* _Last, PathSegment* _Dest, std.akl* _Al, std._Undefined_move_tag _MoveTag, std._Range_checked_iterator_tag _RangeTag) {
        return ram(_First, _Last, _Dest, _Al);
    }
    /// <summary>
    /// Each Release hook calls its Delete method with flags 0. The element is torn down, but its
    /// memory stays allocated for whoever owns it.
    /// </summary>
    internal static unsafe void ReleaseAjd(std.ajd* _Ptr) {
        DeleteAjd(_Ptr, 0u);
    }
    internal static unsafe void ReleaseAjf(std.ajf* _Ptr) {
        DeleteAjf(_Ptr, 0u);
    }
    internal static unsafe void ReleaseAjh(std.ajh* _Ptr) {
        DeleteAjh(_Ptr, 0u);
    }
    internal static unsafe void ReleaseFirst(ColorRamp* _Ptr) {
        DeleteFirst(_Ptr, 0u);
    }
    internal static unsafe void ReleaseSecond(GlyphRecord* _Ptr) {
        DeleteSecond(_Ptr, 0u);
    }
    internal static unsafe void ReleaseThird(PathSegment* _Ptr) {
        DeleteThird(_Ptr, 0u);
    }
    /// <summary>
    /// Always runs the teardown call first, whatever the flags. After that, the memory is freed
    /// only when bit 0 of flags is set: flags 0 keeps it, 1 frees it, and 2 also keeps it because
    /// only the low bit is tested. The original pointer is returned in every case, so after a
    /// freeing call the result must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeleteAjd(std.ajd* block, uint flags) {
        pyr(block);
        if ((flags & 1u) != 0u) {
            delete((void*)block);
        }
        return (void*)block;
    }
    /// <summary>
    /// Same teardown-then-optional-free order as DeleteAjd, with pzg doing the teardown.
    /// </summary>
    internal static unsafe void* DeleteAjf(std.ajf* block, uint flags) {
        pzg(block);
        if ((flags & 1u) != 0u) {
            delete((void*)block);
        }
        return (void*)block;
    }
    internal static unsafe void* DeleteAjh(std.ajh* block, uint flags) {
        pzv(block);
        if ((flags & 1u) != 0u) {
            delete((void*)block);
        }
        return (void*)block;
    }
    /// <summary>
    /// Same pattern for ColorRamp: ola always runs, and delete runs only when bit 0 is set. Through
    /// ReleaseFirst, the flags are always 0.
    /// </summary>
    internal static unsafe void* DeleteFirst(ColorRamp* block, uint flags) {
        ola(block);
        if ((flags & 1u) != 0u) {
            delete((void*)block);
        }
        return (void*)block;
    }
    internal static unsafe void* DeleteSecond(GlyphRecord* block, uint flags) {
        olc(block);
        if ((flags & 1u) != 0u) {
            delete((void*)block);
        }
        return (void*)block;
    }
    /// <summary>
    /// PathSegment blocks follow the same rule, with oll as the teardown.
    /// </summary>
    internal static unsafe void* DeleteThird(PathSegment* block, uint flags) {
        oll(block);
        if ((flags & 1u) != 0u) {
            delete((void*)block);
        }
        return (void*)block;
    }
    /// <summary>
    /// Passes both handles straight to SwapStrings, so SwapFq and MoveFq have the same effect.
    /// </summary>
    internal static unsafe void MoveFq(std.StdStringHandle* _Left, std.StdStringHandle* _Right) {
        SwapStrings(_Left, _Right);
    }
    /// <summary>
    /// Takes a ColorRamp pointer out of a std.fm iterator by passing it to rbg with a default
    /// _Different tag.
    /// </summary>
    internal static unsafe ColorRamp* FirstFromFm(std.fm* _It) {
        return rbg(_It, default(std._Different_checked_iterator_base_type_tag));
    }
    /// <summary>
    /// Reads neither argument; the type of the default tag is all the caller receives.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag NonscalarTagFm(std.fm* _It, ColorRamp** _Ptr) {
        var tag = default(std._Nonscalar_ptr_iterator_tag);
        return tag;
    }
    /// <summary>
    /// Same as FirstFromFm, for GlyphRecord pointers taken from std.fn iterators through rbh.
    /// </summary>
    internal static unsafe GlyphRecord* SecondFromFn(std.fn* _It) {
        return rbh(_It, default(std._Different_checked_iterator_base_type_tag));
    }
}
