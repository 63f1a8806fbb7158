/*
 * Contract for managing stored declaration records, covering listing, creating, copying, adding
 * family entries, updating and deleting. Add, update and delete take a save flag that defaults to
 * false. Save is exposed as its own call, and delete reports its outcome as a bool.
 */
using System.Collections.Generic;
using RenteVan.Mobile.Models;

namespace RenteVan.Mobile.Services
{
    public interface IDeclarationService
    {
        List<DeclarationInfo> GetCustomsDeclarations();

        void AddCustomsDeclaration(DeclarationInfo declaration, bool save = false);

        void UpdateCustomsDeclaration(DeclarationInfo declaration, bool save = false);

        bool DeleteCustomsDeclaration(DeclarationInfo declaration, bool save = false);

        void Save();

        DeclarationInfo CreateDeclaration();

        DeclarationInfo CopyDeclaration(DeclarationInfo declarationInfo);

        DeclarationInfo AddFamilyDeclaration(DeclarationInfo declarationInfo);

        void MigrateVersion103to104(List<DeclarationInfo> declarations, string declarationId);
    }
}
