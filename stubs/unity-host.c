/* Stand-in for the Unity engine's native side: embeds Mono and hosts UnityDomainLoad. */
#include <stdlib.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/mono-config.h>

static void RegisterCreatedDomain(void)
{
    MonoDomain *domain = mono_domain_get();
    printf("host - registered domain %d (%s)\n", mono_domain_get_id(domain), mono_domain_get_friendly_name(domain));
}

static void UnloadDomainWithID(int id)
{
    MonoDomain *domain = mono_domain_get_by_id(id);
    if (domain && domain != mono_get_root_domain())
    {
        mono_domain_unload(domain);
        printf("host - unloaded domain %d\n", id);
    }
    else
    {
        printf("host - no domain %d to unload\n", id);
    }
}

int main(int argc, char **argv)
{
    setvbuf(stdout, NULL, _IONBF, 0);
    mono_config_parse(NULL);
    MonoDomain *domain = mono_jit_init(argv[1]);
    mono_add_internal_call("UnityEngine.UnityDomainLoad::RegisterCreatedDomain", RegisterCreatedDomain);
    mono_add_internal_call("UnityEngine.UnityDomainLoad::UnloadDomainWithID", UnloadDomainWithID);
    MonoAssembly *assembly = mono_domain_assembly_open(domain, argv[1]);
    MonoClass *klass = mono_class_from_name(mono_assembly_get_image(assembly), "UnityEngine", "UnityDomainLoad");
    mono_jit_exec(domain, assembly, 1, argv + 1);
    for (int i = 2; i < argc; i++)
    {
        int id;
        void *args[] = { &id };
        if (!strcmp(argv[i], "create"))
        {
            mono_runtime_invoke(mono_class_get_method_from_name(klass, "CreateDomain", 0), NULL, NULL, NULL);
        }
        else
        {
            id = atoi(argv[++i]);
            mono_runtime_invoke(mono_class_get_method_from_name(klass, "UnloadDomain", 1), NULL, args, NULL);
        }
    }
    return 0;
}
