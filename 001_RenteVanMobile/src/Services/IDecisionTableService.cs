/*
 * Contract that derives three decision tables (page transition, main article and other article)
 * from one customs declaration.
 */
using RenteVan.Models;
using RenteVan.Mobile.Models;

namespace RenteVan.Mobile.Services
{
    public interface IDecisionTableService
    {
        PageTransitionDecisionTable GetPageTransitionDecisionTable(CustomsDeclaration declaration);
        MainArticleDecisionTable GetMainArticleDecisionTable(CustomsDeclaration declaration);
        OtherArticleDecisionTable GetOtherArticleDecisionTable(CustomsDeclaration declaration);
    }
}
