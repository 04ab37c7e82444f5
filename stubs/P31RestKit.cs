// Stands in for P31RestKit (a REST helper that came with the billing plug-in): DestroyQuestDetailPanel
// imports the namespace and uses nothing from it.
namespace P31RestKit { }
