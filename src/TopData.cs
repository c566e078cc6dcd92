//命名空间 Top / Top.Data (CountryAndCityItem, PlayerRankItem 引用), 目前没有类型
namespace Top.Data
{
}
