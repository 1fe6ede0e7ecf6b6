/// <summary>
/// 회사 타입
/// </summary>
public enum CompanyTypes
{
    Company00,
    Company01,
    Company02,
    Company03,
    Company04,
    TypeCount
}
