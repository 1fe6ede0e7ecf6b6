/// <summary>
/// 펫 타입 (2세트 x 8마리)
/// </summary>
public enum PetTypes
{
    Pet00,
    Pet01,
    Pet02,
    Pet03,
    Pet04,
    Pet05,
    Pet06,
    Pet07,
    Pet08,
    Pet09,
    Pet10,
    Pet11,
    Pet12,
    Pet13,
    Pet14,
    Pet15,
    TypeCount
}
