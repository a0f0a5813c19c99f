all: build/UnityDomainLoad.exe build/unity-host

build/UnityDomainLoad.exe: src/Runtime/Export/UnityDomainLoad.cs
	mkdir -p build
	mcs -out:$@ $<

build/unity-host: stubs/unity-host.c
	mkdir -p build
	cc -o $@ $< `pkg-config --cflags --libs mono-2`

test: all
	build/unity-host build/UnityDomainLoad.exe create unload 1 unload 1 >build/out
	grep -x 'host - registered domain 0 (.*)' build/out
	grep -x 'host - registered domain 1 (UnityRuntime)' build/out
	grep -x 'host - unloaded domain 1' build/out
	grep -x 'host - no domain 1 to unload' build/out
