-- Host-only tables that the stand-ins of the host's libraries (stubs/) read and write and that src/ never
-- names, with their seed rows (PostgreSQL; idempotent). The users and groups themselves (USER_MSTR,
-- USER_GROUP_MSTR, USERS_IN_GROUP: 'admin' in group 1 'Administrators', 'guest' in group 2 'Users') are in schema.sql.

-- Groups whose members are administrators (WSecurity: GetAdminAccess, SM_CheckSecurity; oIShowObj.UserInAdminGroup).
CREATE TABLE IF NOT EXISTS ADMIN_GROUPS (
    GROUP_CODE integer PRIMARY KEY
);

-- Rights of a group on a security object (WSecurity.CSecurity.SM_CheckSecurity):
-- OBJECT_ID = (int)NucleusEnumerators.Nucleus_Objects, ACTIVITY_ID = the activity number the caller passes,
-- ACCESS_RIGHT = (int)CSecurity.SecurityAccess (1 Read, 2 Add, 3 Modify/Change, 4 Delete/Remove, 5 ReadWrite, 6 FullAccess).
CREATE TABLE IF NOT EXISTS SECURITY_RIGHTS (
    GROUP_CODE   integer NOT NULL,
    OBJECT_ID    integer NOT NULL,
    ACTIVITY_ID  integer NOT NULL,
    ACCESS_RIGHT integer NOT NULL,
    PRIMARY KEY (GROUP_CODE, OBJECT_ID, ACTIVITY_ID, ACCESS_RIGHT)
);

-- Cache version per table (Shared.CacheManager.UpdateCacheVersion raises it by one).
CREATE TABLE IF NOT EXISTS CACHE_VERSION (
    TABLE_NAME varchar(128) PRIMARY KEY,
    VERSION    integer NOT NULL DEFAULT 0
);

-- Modules of the host (web API Utilities/GetModuleLicenseDetails lists those matching the filter,
-- always with LICENSED = 0: the licence stand-in refuses every module).
CREATE TABLE IF NOT EXISTS LICENSE_MODULES (
    MODULE_ID        integer PRIMARY KEY,
    MODULE_NAME      varchar(100) NOT NULL,
    LICENSE_REQUIRED integer NOT NULL DEFAULT 1
);

-- Group 1 (Administrators) is the admin group; group 2 (Users) gets no rights.
INSERT INTO ADMIN_GROUPS (GROUP_CODE) VALUES (1) ON CONFLICT DO NOTHING;

INSERT INTO LICENSE_MODULES (MODULE_ID, MODULE_NAME, LICENSE_REQUIRED) VALUES
    (1002, 'Snag', 1),
    (1003, 'Issue', 1),
    (1004, 'Non Conformances', 1)
ON CONFLICT DO NOTHING;
