all: src/bin/ASPweb.dll stubs/libkernel32.so

src/bin/ASPweb.dll: src/ASPweb.cs
	mkdir -p src/bin
	mcs -t:library -r:System.Web -r:System.Drawing -out:$@ $<

stubs/libkernel32.so: stubs/kernel32.c
	gcc -shared -fPIC -Wall -o $@ $< $(shell pkg-config --cflags --libs glib-2.0)

test: all
	dotnet test tests

.PHONY: all test
